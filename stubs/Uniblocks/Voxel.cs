// Replacement for the Uniblocks voxel asset (not its code): a block type, and placing and removing blocks.
using UnityEngine;

namespace Uniblocks
{
    public class Voxel : MonoBehaviour
    {
        public string VName;
        public VoxelData.TransparencyType VTransparency;

        // Tells the removed block's type while the cell still holds it, then empties the cell.
        public static void DestroyBlock(VoxelInfo info)
        {
            info.GetVoxelType().GetComponent<VoxelEvents>().OnBlockDestroy(info);
            info.chunk.SetVoxel(info.index, 0, true);
        }

        // Sets the cell, then tells the new type; past the world's edge nothing is set, so no one is told.
        public static void PlaceBlock(VoxelInfo info, ushort id)
        {
            info.chunk.SetVoxel(info.index, id, true);
            if (info.chunk.GetVoxel(info.index) == id)
            {
                info.GetVoxelType().GetComponent<VoxelEvents>().OnBlockPlace(info);
            }
        }
    }
}
