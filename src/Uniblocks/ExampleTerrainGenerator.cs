using Uniblocks;
using UnityEngine;
using System;

namespace Uniblocks
{
	/// <summary>
	/// Fills one chunk from two Perlin height maps. Later SetVoxelSimple calls overwrite earlier
	/// ones, so the grass, stone and ore passes must keep their order.
	/// </summary>
	public class ExampleTerrainGenerator : TerrainGenerator
	{
		public override void GenerateVoxelData ()
		{
			//On this example, we will use a height map as a basic procedural terrain generator. The main concepts are:

			//Chunk.SetVoxelSimple() is used to set the voxel type. However, SetVoxelSimple() does not update neighbours, that means, chunk borders will not render correctly. 
			//After all chunk data has been generated for a given chunk, this chunk has to be Normalized() for a proper rendering.


			//Obtain this chunk's vertical index
			int chunkIndexY = chunk.ChunkIndex.y;
			int chunkSideLength = Engine.ChunkSideLength;
			

			int r;
			int zOld =0;
			int i = 0;

			//Animals are only spawned in god mode
			bool godmode = PlayerPrefs.GetInt ("gmode") == 1;

			//This method will apply to the 2D X,Z index of the chunk
			for (int x = 0; x < chunkSideLength; x++) 
			{
				for (int z = 0; z < chunkSideLength; z++)
				{
					//This method is applied on every 'block' of the vertical chunk (Y index):
					for (int y = 0; y < Engine.ChunkSideLength; y++)
					{

						//Calculate actual position of the voxel, taking into acount the chunk position
						Vector3 voxelAbsolutePosition = chunk.VoxelIndexToPosition (x, y, z);

						// The seed shifts only x and z, so each seed samples a different part of
						// the noise while heights stay in world units.
						voxelAbsolutePosition = new Vector3(voxelAbsolutePosition.x+seed,voxelAbsolutePosition.y,voxelAbsolutePosition.z+seed);
						//Compose a height map using perlin noise. The numbers passed to PerlinNoise are the 'noise frequency', try smaller values to make more flat terrain.
						float mapHeight = (UnityEngine.Mathf.PerlinNoise(voxelAbsolutePosition.x*0.01f, voxelAbsolutePosition.z*0.01f) * 70.1f);

						//Add more perlin noise for more detail:
						float mapHeight2 = (UnityEngine.Mathf.PerlinNoise(voxelAbsolutePosition.x*0.085f, voxelAbsolutePosition.z*0.085f) * 9.1f);

						//Add current vertical chunk index to our map height:
						int currentTerrainHeight = y + chunkSideLength * chunkIndexY;



						//If our noise map is higher than the current height, then set that block to grass (2):
						if (mapHeight > currentTerrainHeight && mapHeight > mapHeight2 + currentTerrainHeight )
						{chunk.SetVoxelSimple (x, y, z, 2);
						}

							// zOld keeps the y of the last voxel that passed and carries over
							// between columns, so a voxel at that same y is skipped.
							if (mapHeight > currentTerrainHeight && mapHeight > mapHeight2 + currentTerrainHeight  && zOld != y)
						{
							zOld = y; // This makes sure that no trees or items are created in caves
							
							if (z != 0 && y > 5){ //Makes sure when you spawn you have enough space and you are not in cave to spawn unwanted items.

								
								i = i +1;
								
								
								
								// The int overload excludes the maximum, giving 1 to 99, so a
								// tree, flower or animal roll each has a 1 in 99 chance.
								r = UnityEngine.Random.Range(1, 100);
								if (currentTerrainHeight > 7)
								{
								if (r == 1){
									
								//Spawning trees
								UnityEngine.Object.Instantiate (Resources.Load ("CW/CTree"), new Vector3(chunk.transform.position.x + x, currentTerrainHeight + 2 , chunk.transform.position.z + z), Quaternion.identity);
								}
								

								else if (r==2){ 

								//Spawning flowers

								UnityEngine.Object.Instantiate (Resources.Load ("CW/Flower"), new Vector3(chunk.transform.position.x + x, currentTerrainHeight + 0.5f , chunk.transform.position.z + z), Quaternion.identity);

							    }

							
						
							else if (r == 3 && godmode){ 
									
						
								// This gives 1 to 9, and only 2 to 5 spawn anything, so 4 in 9
								// rolls spawn an animal. Sheep appear in two cases, so they are
								// twice as likely.
								i = UnityEngine.Random.Range (1, 10); 

								//Spawning some animals (bots)

								switch(i){
								
								case 2: 
								UnityEngine.Object.Instantiate (Resources.Load ("Bots/BotGoat"), new Vector3(chunk.transform.position.x + x, currentTerrainHeight + 1 , chunk.transform.position.z + z), Quaternion.identity);
								break;

									case 3: 
									UnityEngine.Object.Instantiate (Resources.Load ("Bots/BotSheep"), new Vector3(chunk.transform.position.x + x, currentTerrainHeight + 1 , chunk.transform.position.z + z), Quaternion.identity);
									break;
									
								case 4:
									UnityEngine.Object.Instantiate (Resources.Load ("Bots/BotLion"), new Vector3(chunk.transform.position.x + x, currentTerrainHeight + 1 , chunk.transform.position.z + z), Quaternion.identity);
									break;
								case 5:
									UnityEngine.Object.Instantiate (Resources.Load ("Bots/BotSheep"), new Vector3(chunk.transform.position.x + x, currentTerrainHeight + 1 , chunk.transform.position.z + z), Quaternion.identity);
									break;
								}
							}
	
				
								//More items or characters can be added here...

								}
							}

						}



						//Depth, stone level

					
						currentTerrainHeight +=1;
						// Stone needs the surface at least one block above. For example, with
						// mapHeight 20 and no detail noise, y 19 stays grass, 17 and 18 become
						// stone, and 16 and below become ore.
						if (mapHeight > currentTerrainHeight && mapHeight > mapHeight2 + currentTerrainHeight) {
													chunk.SetVoxelSimple (x, y, z, 1);
													}
						currentTerrainHeight+=2;
						//Ores level
						if (mapHeight > currentTerrainHeight && mapHeight > mapHeight2 + currentTerrainHeight) {
							chunk.SetVoxelSimple (x, y, z, 4);
						}

					} // End vertical loop

				}

				
			}
		}
	}
}
