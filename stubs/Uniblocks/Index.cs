// Replacement for the Uniblocks voxel asset (not its code): a cell or chunk position in whole numbers.
namespace Uniblocks
{
    public class Index
    {
        public int x;
        public int y;
        public int z;

        public Index(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
