// Replacement for the Uniblocks voxel asset (not its code): block types, and a fixed block of generated chunks.
using UnityEngine;

namespace Uniblocks
{
    public class Engine : MonoBehaviour
    {
        public static int ChunkSideLength = 16;
        // The seed that every chunk's terrain generator shifts its noise by.
        public static int WorldSeed = 5;
        // Block types by id (0 = empty), each carrying a Voxel and its VoxelEvents.
        public GameObject[] blocks;
        // Chunk template carrying a Chunk and a TerrainGenerator.
        public GameObject chunkObject;

        // 3 chunks across in x and z; the ground stays below about 70.1 + 9.1, so 5 chunks up hold it.
        const int Width = 3;
        const int Height = 5;
        Chunk[,,] chunks;
        static Engine _instance;

        public static Engine Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<Engine>();
                }
                return _instance;
            }
        }

        // Generation reads no neighbours, so each chunk is filled as soon as it is made.
        void Start()
        {
            int side = ChunkSideLength;
            chunks = new Chunk[Width, Height, Width];
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    for (int z = 0; z < Width; z++)
                    {
                        Vector3 position = new Vector3(x * side, y * side, z * side);
                        GameObject chunkInstance = Instantiate(chunkObject, position, Quaternion.identity);
                        Chunk chunk = chunkInstance.GetComponent<Chunk>();
                        chunk.ChunkIndex = new Index(x, y, z);
                        chunk.VoxelData = new ushort[side * side * side];
                        chunks[x, y, z] = chunk;
                        chunkInstance.GetComponent<TerrainGenerator>().InitializeGenerator();
                    }
                }
            }
        }

        // The chunk at a chunk index, or null where there is none.
        public Chunk GetChunk(int x, int y, int z)
        {
            if (chunks == null || x < 0 || y < 0 || z < 0 || x >= Width || y >= Height || z >= Width)
            {
                return null;
            }
            return chunks[x, y, z];
        }
    }
}
