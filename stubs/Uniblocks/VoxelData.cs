// Replacement for the Uniblocks voxel asset (not its code): holds the block transparency kinds.
namespace Uniblocks
{
    public static class VoxelData
    {
        public enum TransparencyType
        {
            Solid,
            Semitransparent,
            Transparent
        }
    }
}
