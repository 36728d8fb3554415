// Replacement for the Uniblocks voxel asset (not its code): sends look and tap events for the block in view.
using UnityEngine;

namespace Uniblocks
{
    public class CameraEventsSender : MonoBehaviour
    {
        // 0 or below mines the tapped block; above 0 places the selected material in front of it.
        public int cbt;
        public float reach = 8f;

        // Walks the view ray in small steps through the cells (cell i covers world [i-0.5, i+0.5)).
        // The camera's own cell is never hit, so the cell crossed before a hit is always known.
        void Update()
        {
            int side = Engine.ChunkSideLength;
            Index last = Cell(transform.position);
            for (float distance = 0.05f; distance <= reach; distance += 0.05f)
            {
                Index cell = Cell(transform.position + transform.forward * distance);
                if (cell.x == last.x && cell.y == last.y && cell.z == last.z)
                {
                    continue;
                }
                // Chunks sit unrotated at chunk index * side; both indexes are taken relative to the hit chunk.
                int cx = Mathf.FloorToInt((float)cell.x / side);
                int cy = Mathf.FloorToInt((float)cell.y / side);
                int cz = Mathf.FloorToInt((float)cell.z / side);
                Chunk chunk = Engine.Instance.GetChunk(cx, cy, cz);
                Index index = new Index(cell.x - cx * side, cell.y - cy * side, cell.z - cz * side);
                if (chunk != null && chunk.GetVoxel(index) != 0)
                {
                    Index adjacent = new Index(last.x - cx * side, last.y - cy * side, last.z - cz * side);
                    VoxelInfo info = new VoxelInfo(index, adjacent, chunk);
                    VoxelEvents events = info.GetVoxelType().GetComponent<VoxelEvents>();
                    events.OnLook(info);
                    if (Input.GetMouseButtonDown(0))
                    {
                        events.OnMouseDown(0, info);
                    }
                    return;
                }
                last = cell;
            }
        }

        // Cell i covers [i-0.5, i+0.5): halves go up.
        static Index Cell(Vector3 p)
        {
            return new Index(Mathf.FloorToInt(p.x + 0.5f), Mathf.FloorToInt(p.y + 0.5f), Mathf.FloorToInt(p.z + 0.5f));
        }
    }
}
