// Replacement for the Uniblocks voxel asset (not its code): names one cell of a chunk, and the empty cell in front of it.
namespace Uniblocks
{
    public class VoxelInfo
    {
        // Both indexes are relative to chunk and may lie outside it; Chunk resolves them to a neighbour.
        public Index index;
        public Index adjacentIndex;
        public Chunk chunk;

        public VoxelInfo(Index index, Chunk chunk)
        {
            this.index = index;
            this.chunk = chunk;
        }

        public VoxelInfo(Index index, Index adjacentIndex, Chunk chunk)
        {
            this.index = index;
            this.adjacentIndex = adjacentIndex;
            this.chunk = chunk;
        }

        public Voxel GetVoxelType()
        {
            return Engine.Instance.blocks[chunk.GetVoxel(index)].GetComponent<Voxel>();
        }
    }
}
