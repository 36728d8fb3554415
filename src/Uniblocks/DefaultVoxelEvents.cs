/*
 * Handles voxel interaction events. On a mouse click, when ces.cbt is zero or less, the clicked
 * block is looted by its type name and then destroyed; otherwise one backpack item picked by
 * gctrl.CurrentCube is spent to place a block beside the clicked one. The placement and
 * destruction hooks rewrite the voxel directly below or above. Awake must run before any event,
 * because every handler uses the references it resolves.
 */
using System;
using UnityEngine;

namespace Uniblocks{
public class DefaultVoxelEvents : VoxelEvents{
	public CameraEventsSender ces;
	public Transform gimg;
	GameController gctrl;


	/// <summary>
	/// Resolves the scene objects by name (CPlayer, GameController, FIRE2). If any of them is
	/// missing, GameObject.Find returns null and the chained access throws.
	/// </summary>
	void Awake() {
		ces = GameObject.Find("CPlayer").GetComponent<CameraEventsSender>();
		
		gctrl = GameObject.Find("GameController").GetComponent<GameController>();
		gimg = GameObject.Find("FIRE2").transform;
	}

	public override void OnMouseDown(int mouseButton, VoxelInfo voxelInfo){
		// When ces.cbt is zero or less, the click breaks and loots the block; any positive value
		// places a block instead.
		if(ces.cbt <= 0){
			Debug.Log(voxelInfo.GetVoxelType().VName);
			// Matching is by exact VName string. Any other name loots nothing and changes no
			// selection, but the block is still destroyed below.
			if(voxelInfo.GetVoxelType().VName=="mossy cobblestone"){
				GameController.Instance.LootTheItem(ItemType.Stone);
				// The preview and CurrentCube are only updated while gimg is active; restoring
				// scale one undoes the zero scale set when its last item was used.
				if(gimg.gameObject.activeSelf){
					gimg.localScale = Vector3.one;
					gimg.GetComponent<SetCurCube>().SetC(1);
					gctrl.CurrentCube = 1;
				}
			}else if(voxelInfo.GetVoxelType().VName=="grass"){
				GameController.Instance.LootTheItem(ItemType.Ground);
				if(gimg.gameObject.activeSelf){
					gimg.localScale = Vector3.one;
					gimg.GetComponent<SetCurCube>().SetC(0);
					gctrl.CurrentCube = 0;
				}
			}else if(voxelInfo.GetVoxelType().VName=="dirt"){
				GameController.Instance.LootTheItem(ItemType.Ground);
				if(gimg.gameObject.activeSelf){
					gimg.localScale = Vector3.one;
					gimg.GetComponent<SetCurCube>().SetC(0);
					gctrl.CurrentCube = 0;
				}
			}else if(voxelInfo.GetVoxelType().VName=="wood"){
				GameController.Instance.LootTheItem(ItemType.Wood);
				if(gimg.gameObject.activeSelf){
					gimg.localScale = Vector3.one;
					gimg.GetComponent<SetCurCube>().SetC(2);
					// For wood and leaves, the SetC argument differs from CurrentCube. The placing
					// branch reads CurrentCube, where 3 means Wood and 2 means Stick.
					gctrl.CurrentCube = 3;
				}
			}else if(voxelInfo.GetVoxelType().VName=="leaves"){
				GameController.Instance.LootTheItem(ItemType.Stick);
				if(gimg.gameObject.activeSelf){
					gimg.localScale = Vector3.one;
					gimg.GetComponent<SetCurCube>().SetC(3);
					gctrl.CurrentCube = 2;
				}
			}
			Voxel.DestroyBlock(voxelInfo);
		}else{
			// CurrentCube selects the item to spend: 0 is Ground, 1 Stone, 2 Stick and 3 Wood. Any
			// other value places nothing.
			if(gctrl.CurrentCube==0){
				if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Ground) && InventoryBackpack.Instance.itemsDictionary[ItemType.Ground].count>0){
					// The count is checked before ConsumeItem runs. A count of 1 means this
					// placement uses the last item, so the preview is hidden by scaling gimg to
					// zero.
					if(InventoryBackpack.Instance.itemsDictionary[ItemType.Ground].count==1 && gimg.gameObject.activeSelf){
						gimg.localScale = Vector3.zero;
					}
					// The target is the clicked voxel's adjacentIndex in the same chunk, so the
					// clicked block itself stays unchanged.
					VoxelInfo voxelInfo2 = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                	Voxel.PlaceBlock(voxelInfo2, 2);
					GameController.Instance.ConsumeItem(ItemType.Ground);
				}
			}else if(gctrl.CurrentCube==1){
				if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stone) && InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count>0){
					if(InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count==1 && gimg.gameObject.activeSelf){
						gimg.localScale = Vector3.zero;
					}
					VoxelInfo voxelInfo2 = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                	Voxel.PlaceBlock(voxelInfo2, 4);
					GameController.Instance.ConsumeItem(ItemType.Stone);
				}
			}else if(gctrl.CurrentCube == 2){
				if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stick) && InventoryBackpack.Instance.itemsDictionary[ItemType.Stick].count>0){
					if(InventoryBackpack.Instance.itemsDictionary[ItemType.Stick].count==1 && gimg.gameObject.activeSelf){
						gimg.localScale = Vector3.zero;
					}
					VoxelInfo voxelInfo2 = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                	Voxel.PlaceBlock(voxelInfo2, 9);
					GameController.Instance.ConsumeItem(ItemType.Stick);
				}
			}else if(gctrl.CurrentCube == 3){
				if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Wood) && InventoryBackpack.Instance.itemsDictionary[ItemType.Wood].count>0){
					if(InventoryBackpack.Instance.itemsDictionary[ItemType.Wood].count==1 && gimg.gameObject.activeSelf){
						gimg.localScale = Vector3.zero;
					}
					VoxelInfo voxelInfo2 = new VoxelInfo(voxelInfo.adjacentIndex, voxelInfo.chunk);
                	Voxel.PlaceBlock(voxelInfo2, 10);
					GameController.Instance.ConsumeItem(ItemType.Wood);
				}
			}				
		}
	}
	
	public override void OnLook(VoxelInfo voxelInfo){
		// The selection cube is searched for by tag on every look. If none exists, the call does
		// nothing.
		GameObject selectCube = GameObject.FindWithTag("UBSelectedBlock");
		
		if(selectCube != null){
			selectCube.transform.position =
			voxelInfo.chunk.VoxelIndexToPosition(voxelInfo.index);
			
			selectCube.GetComponent<Renderer>().enabled = true;
			// The chunk's rotation is copied so the highlight lines up with the voxel even when
			// the chunk is rotated.
			selectCube.transform.rotation = voxelInfo.chunk.transform.rotation;
			
		}
	}
	
	public override void OnBlockPlace(VoxelInfo voxelInfo){
		Index idxbelow = new Index(voxelInfo.index.x,voxelInfo.index.y-1,voxelInfo.index.z);
		
		// This only applies when the placed voxel is Solid and the voxel below has ID 2; that
		// voxel is then set to ID 1.
		if(voxelInfo.GetVoxelType().VTransparency == VoxelData.TransparencyType.Solid &&
		voxelInfo.chunk.GetVoxel(idxbelow) == 2)
		voxelInfo.chunk.SetVoxel(idxbelow, 1 ,true);
	}
	
	public override void OnBlockDestroy(VoxelInfo voxelInfo){
		Index idxup = new Index(voxelInfo.index.x,voxelInfo.index.y+1,voxelInfo.index.z);

		// If the voxel directly above the destroyed one has ID 8, it is cleared to ID 0.
		if(voxelInfo.chunk.GetVoxel(idxup) == 8)
		voxelInfo.chunk.SetVoxel(idxup,0,true);
	}
	
	public override void OnBlockEnter(GameObject enteringObject,
	                                           VoxelInfo voxelInfo){}

}
}
