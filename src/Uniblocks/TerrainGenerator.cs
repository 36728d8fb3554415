/*
 * Fills a chunk's voxels through the overridable GenerateVoxelData using the world seed, then
 * marks the chunk Empty if every voxel is 0 and sets VoxelsDone.
 */
using UnityEngine;

namespace Uniblocks{
public class TerrainGenerator : MonoBehaviour{
	
	protected Chunk chunk;
	protected int seed;
	
	public void InitializeGenerator(){
		
		seed = Engine.WorldSeed;
		
		chunk = GetComponent<Chunk>();
		GenerateVoxelData();
		
		chunk.Empty = true;
	
		// The scan stops at the first nonzero voxel.
		foreach(ushort vValue in chunk.VoxelData){
			if(vValue != 0){
				chunk.Empty = false; break;
			}
		}
		
		chunk.VoxelsDone = true;
	}
	
	public virtual void GenerateVoxelData(){}

}
}
