// Replacement for the Uniblocks voxel asset (not its code): block event hooks, overridden per block type.
using UnityEngine;

namespace Uniblocks
{
    public class VoxelEvents : MonoBehaviour
    {
        public virtual void OnMouseDown(int mouseButton, VoxelInfo voxelInfo)
        {
        }

        public virtual void OnLook(VoxelInfo voxelInfo)
        {
        }

        public virtual void OnBlockPlace(VoxelInfo voxelInfo)
        {
        }

        public virtual void OnBlockDestroy(VoxelInfo voxelInfo)
        {
        }

        public virtual void OnBlockEnter(GameObject enteringObject, VoxelInfo voxelInfo)
        {
        }
    }
}
