// Replacement for the Uniblocks voxel asset (not its code): one cube of ChunkSideLength^3 block ids.
using UnityEngine;

namespace Uniblocks
{
    public class Chunk : MonoBehaviour
    {
        public Index ChunkIndex;
        // Cell (x, y, z) is at (x * side + y) * side + z; Engine gives each chunk its own array.
        public ushort[] VoxelData;
        public bool Empty;
        public bool VoxelsDone;

        public void SetVoxelSimple(int x, int y, int z, ushort id)
        {
            int side = Engine.ChunkSideLength;
            VoxelData[(x * side + y) * side + z] = id;
        }

        public ushort GetVoxel(Index index)
        {
            int cell;
            Chunk owner = Owner(index, out cell);
            return owner == null ? (ushort)0 : owner.VoxelData[cell];
        }

        // No mesh is kept, so updateMesh changes nothing.
        public void SetVoxel(Index index, ushort id, bool updateMesh)
        {
            int cell;
            Chunk owner = Owner(index, out cell);
            if (owner != null)
            {
                owner.VoxelData[cell] = id;
            }
        }

        public Vector3 VoxelIndexToPosition(int x, int y, int z)
        {
            return transform.position + transform.rotation * new Vector3(x, y, z);
        }

        public Vector3 VoxelIndexToPosition(Index index)
        {
            return VoxelIndexToPosition(index.x, index.y, index.z);
        }

        // The chunk holding a cell given relative to this one (this, a neighbour, or null past the
        // world's edge), and the cell's place in that chunk's VoxelData.
        Chunk Owner(Index index, out int cell)
        {
            int side = Engine.ChunkSideLength;
            int dx = Mathf.FloorToInt((float)index.x / side);
            int dy = Mathf.FloorToInt((float)index.y / side);
            int dz = Mathf.FloorToInt((float)index.z / side);
            cell = ((index.x - dx * side) * side + index.y - dy * side) * side + index.z - dz * side;
            if (dx == 0 && dy == 0 && dz == 0)
            {
                return this;
            }
            return Engine.Instance.GetChunk(ChunkIndex.x + dx, ChunkIndex.y + dy, ChunkIndex.z + dz);
        }
    }
}
