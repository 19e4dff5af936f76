/*
 * Keeps placed scenery only near a reference point by swapping the objects for recorded spawn
 * points. Start gathers every object tagged "nearObj", stores its position (and, for bamboo, its
 * rotation) in the array matching its name, and destroys it. While flag is set, Update runs a pass
 * every 16 frames: each recorded point within MAX_DIST of this object, or of the bike in bike
 * mode, gets one prefab instance, and its flag clears when it leaves range. searchInst then
 * destroys tagged objects beyond MAX_DIST, so a point coming back into range spawns again.
 */
using UnityEngine;

public class culling : MonoBehaviour {

	/// <summary>
	/// Nothing is spawned or removed until this is set.
	/// </summary>
	public bool			flag;
	
	public bool			bikemode;
	public Vector3		myPos;
	public float		dist;
	/// <summary>
	/// Frame counter; a pass runs when it reaches 16 and it then returns to 0.
	/// </summary>
	public int			cnt = 0;
	/// <summary>
	/// Radius shared by spawning in Update and removal in searchInst.
	/// </summary>
	public int			MAX_DIST;
	public GameObject	bike;

	//---------------
	// 木
	//---------------
	public Vector3[]	tree;
	/// <summary>
	/// Parallel to tree: true once that point has an instance and stays in range; it must be at
	/// least as long as tree.
	/// </summary>
	public bool[]		tree_flag;
	/// <summary>
	/// Count of filled entries in tree, set in Start; the loops stop here, not at the array length.
	/// </summary>
	public int			cnt_tree;

	//---------------
	// 木の複製
	//---------------
	public GameObject	inst_tree;

	//---------------
	// 薄2
	//---------------
	public Vector3[]	susuki;
	/// <summary>
	/// Same pairing as tree and tree_flag, here for susuki.
	/// </summary>
	public bool[]		susuki_flag;
	public int			cnt_susuki;

	//---------------
	// 薄2の複製
	//---------------
	public GameObject	inst_susuki;

	//---------------
	// 茂みA
	//---------------
	public Vector3[]	shrubA;
	public bool[]		shrubA_flag;
	public int			cnt_shA;

	//---------------
	// 茂みAの複製
	//---------------
	public GameObject	inst_shrubA;

	//---------------
	// 茂みB
	//---------------
	public Vector3[]	shrubB;
	public bool[]		shrubB_flag;
	public int			cnt_shB;

	//---------------
	// 茂みBの複製
	//---------------
	public GameObject	inst_shrubB;

	//---------------
	// 茂みC
	//---------------
	public Vector3[]	shrubC;
	public bool[]		shrubC_flag;
	public int			cnt_shC;

	//---------------
	// 茂みCの複製
	//---------------
	public GameObject	inst_shrubC;

	//---------------
	// 茂みD
	//---------------
	public Vector3[]	shrubD;
	public bool[]		shrubD_flag;
	public int			cnt_shD;

	//---------------
	// 茂みDの複製
	//---------------
	public GameObject	inst_shrubD;

	//---------------
	// 茂みE
	//---------------
	public Vector3[]	shrubE;
	public bool[]		shrubE_flag;
	public int			cnt_shE;

	//---------------
	// 茂みEの複製
	//---------------
	public GameObject	inst_shrubE;

	//---------------
	// 茂みF
	//---------------
	public Vector3[]	shrubF;
	public bool[]		shrubF_flag;
	public int			cnt_shF;

	//---------------
	// 茂みFの複製
	//---------------
	public GameObject	inst_shrubF;

	//---------------
	// 竹A
	//---------------
	public Vector3[]	BanA;
	/// <summary>
	/// Rotation recorded with each BanA point and reused at spawn, unlike most kinds, which get a
	/// random yaw.
	/// </summary>
	public Quaternion[]	BanARot;
	public bool[]		BanA_flag;
	public int			cnt_BanA;

	//---------------
	// 竹Aのの複製
	//---------------
	public GameObject	inst_BanA;


	//---------------
	// 竹B
	//---------------
	public Vector3[]	BanB;
	public Quaternion[]	BanBRot;
	public bool[]		BanB_flag;
	public int			cnt_BanB;

	//---------------
	// 竹Bの複製
	//---------------
	public GameObject	inst_BanB;

	//---------------
	// BG_treeA
	//---------------
	public Vector3[]	BG_treeA;
	public bool[]		BG_treeA_flag;
	public int			cnt_BG_treeA;

	//---------------
	// BG_treeAの複製
	//---------------
	public GameObject	inst_BG_treeA;

	//---------------
	// BG_treeB
	//---------------
	public Vector3[]	BG_treeB;
	public bool[]		BG_treeB_flag;
	public int			cnt_BG_treeB;

	//---------------
	// BG_treeBの複製
	//---------------
	public GameObject	inst_BG_treeB;



	// Use this for initialization
	void Start () {
		GameObject[] nearobj;
		// The arrays aren't allocated here; they must come sized from the inspector, or an index
		// past their length throws.
		nearobj = GameObject.FindGameObjectsWithTag("nearObj");
		foreach (GameObject go in nearobj)
		{
			// Objects with unmatched names stay in the scene and are left to searchInst.
			switch(go.name){
				//--------
				// 茂みA
				//--------
			case "shrubA":
				shrubA[cnt_shA] = go.gameObject.transform.position;
				cnt_shA++;
				Destroy(go);
				break;

				//--------
				// 茂みB
				//--------
			case "shrubB":
				shrubB[cnt_shB] = go.gameObject.transform.position;
				cnt_shB++;
				Destroy(go);
				break;

				//--------
				// 茂みC
				//--------
			case "shrubC":
				shrubC[cnt_shC] = go.gameObject.transform.position;
				cnt_shC++;
				Destroy(go);
				break;
				
				//--------
				// 茂みD
				//--------
			case "shrubD":
				shrubD[cnt_shD] = go.gameObject.transform.position;
				cnt_shD++;
				Destroy(go);
				break;
				
				//--------
				// 茂みE
				//--------
			case "shrubE":
				shrubE[cnt_shE] = go.gameObject.transform.position;
				cnt_shE++;
				Destroy(go);
				break;

				//--------
				// 茂みF
				//--------
			case "shrubF":
				shrubF[cnt_shF] = go.gameObject.transform.position;
				cnt_shF++;
				Destroy(go);
				break;

				//--------
				// 竹A
				//--------
			case "banbooA":
				BanA[cnt_BanA] = go.gameObject.transform.position;
				BanARot[cnt_BanA] = go.gameObject.transform.rotation;
				cnt_BanA++;
				Destroy(go);
				break;

				//--------
				// 竹B
				//--------
			case "banbooB":
				BanB[cnt_BanB] = go.gameObject.transform.position;
				BanBRot[cnt_BanB] = go.gameObject.transform.rotation;
				cnt_BanB++;
				Destroy(go);
				break;

				//--------
				// BG_treeA
				//--------
			case "BG_treeA":
				BG_treeA[cnt_BG_treeA] = go.gameObject.transform.position;
				cnt_BG_treeA++;
				Destroy(go);
				break;
				//--------
				// 薄2
				//--------
			case "susuki":
				susuki[cnt_susuki] = go.gameObject.transform.position;
				cnt_susuki++;
				Destroy(go);
				break;
				//--------
				// 木
				//--------
			case "tree_sugi_hi":
				tree[cnt_tree] = go.gameObject.transform.position;
				cnt_tree++;
				Destroy(go);
				break;

				//--------
				// BG_treeB
				//--------
			case "BG_treeB":
				BG_treeB[cnt_BG_treeB] = go.gameObject.transform.position;
				cnt_BG_treeB++;
				Destroy(go);
				break;
			}
		}



	}
	
	// Update is called once per frame
	void Update () {
		// The loops below run on one frame in sixteen.
		if (flag==true) {
			cnt++;
			if (cnt >= 16) {

				//---------
				// 自分 or バイクを基準に判定するよ
				//---------
				if(bikemode == false)
					myPos = transform.position;
				else
					myPos = bike.transform.position;

				dist = 0;
				//---------
				// 茂みA
				//---------
				for (int i=0;i<cnt_shA;i++) {
					// Example with MAX_DIST 40: a bush 39 units away spawns once and its flag
					// holds it; at 41 the flag clears, and searchInst removes its instance in the
					// same pass if that instance carries the nearObj tag, so walking back spawns
					// it anew.
					dist = Vector3.Distance(myPos,shrubA[i]);
					if( dist < MAX_DIST ) {
						// The flag stops a second instance while the point stays in range.
						if( shrubA_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_shrubA, shrubA[i], Quaternion.Euler(270,Random.Range(0,359),0));
							shrubA_flag[i] = true;
						}
					} else {
						shrubA_flag[i] = false;
					}
				}
				
				//---------
				// 茂みB
				//---------
				for (int i=0;i<cnt_shB;i++) {
					// Each spawn gets a fresh random yaw of 0 to 358 around a 270-degree x tilt,
					// since the int Random.Range excludes 359.
					dist = Vector3.Distance(myPos,shrubB[i]);
					if( dist < MAX_DIST ) {
						if( shrubB_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_shrubB, shrubB[i], Quaternion.Euler(270,Random.Range(0,359),0));
							shrubB_flag[i] = true;
						}
						
					} else {
						shrubB_flag[i] = false;
					}
				}//for
				
				//---------
				// 茂みC
				//---------
				for (int i=0;i<cnt_shC;i++) {
					dist = Vector3.Distance(myPos,shrubC[i]);
					if( dist < MAX_DIST ) {
						if( shrubC_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_shrubC, shrubC[i], Quaternion.Euler(270,Random.Range(0,359),0));
							shrubC_flag[i] = true;
						}
						
					} else {
						shrubC_flag[i] = false;
					}
				}//for
				
				//---------
				// 茂みD
				//---------
				for (int i=0;i<cnt_shD;i++) {
					dist = Vector3.Distance(myPos,shrubD[i]);
					if( dist < MAX_DIST ) {
						if( shrubD_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_shrubD, shrubD[i], Quaternion.Euler(270,Random.Range(0,359),0));
							shrubD_flag[i] = true;
						}
						
					} else {
						shrubD_flag[i] = false;
					}
				}//for
				
				//---------
				// 茂みE
				//---------
				for (int i=0;i<cnt_shE;i++) {
					dist = Vector3.Distance(myPos,shrubE[i]);
					if( dist < MAX_DIST ) {
						if( shrubE_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_shrubE, shrubE[i], Quaternion.Euler(270,Random.Range(0,359),0));
							shrubE_flag[i] = true;
						}
						
					} else {
						shrubE_flag[i] = false;
					}
				}//for

				//---------
				// 茂みF
				//---------
				for (int i=0;i<cnt_shF;i++) {
					dist = Vector3.Distance(myPos,shrubF[i]);
					if( dist < MAX_DIST ) {
						if( shrubF_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_shrubF, shrubF[i], Quaternion.Euler(270,Random.Range(0,359),0));
							shrubF_flag[i] = true;
						}
						
					} else {
						shrubF_flag[i] = false;
					}
				}//for

				//---------
				// 竹A
				//---------
				for (int i=0;i<cnt_BanA;i++) {
					// Bamboo spawns with its stored rotation, so it keeps its placed orientation
					// on every respawn.
					dist = Vector3.Distance(myPos,BanA[i]);
					if( dist < MAX_DIST ) {
						if( BanA_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_BanA, BanA[i], BanARot[i]);
							BanA_flag[i] = true;
						}
					} else {
						BanA_flag[i] = false;
					}
				}//for

				//---------
				// 竹B
				//---------
				for (int i=0;i<cnt_BanB;i++) {
					dist = Vector3.Distance(myPos,BanB[i]);
					if( dist < MAX_DIST ) {
						if( BanB_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_BanB, BanB[i], BanBRot[i]);
							BanB_flag[i] = true;
						}
					} else {
						BanB_flag[i] = false;
					}
				}//for

				//---------
				// BG_treeA
				//---------
				for (int i=0;i<cnt_BG_treeA;i++) {
					dist = Vector3.Distance(myPos,BG_treeA[i]);
					if( dist < MAX_DIST ) {
						if( BG_treeA_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_BG_treeA, BG_treeA[i], Quaternion.Euler(270,Random.Range(0,359),0));
							BG_treeA_flag[i] = true;
						}
					} else {
						BG_treeA_flag[i] = false;
					}
				}//for

				//---------
				// BG_treeB
				//---------
				for (int i=0;i<cnt_BG_treeB;i++) {
					dist = Vector3.Distance(myPos,BG_treeB[i]);
					if( dist < MAX_DIST ) {
						if( BG_treeB_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_BG_treeB, BG_treeB[i], Quaternion.Euler(270,Random.Range(0,359),0));
							BG_treeB_flag[i] = true;
						}
					} else {
						BG_treeB_flag[i] = false;
					}
				}//for

				//---------
				// 薄など
				//---------
				for (int i=0;i<cnt_susuki;i++) {
					// Same rule as the other kinds, for the susuki points.
					dist = Vector3.Distance(myPos,susuki[i]);
					if( dist < MAX_DIST ) {
						if( susuki_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_susuki, susuki[i], Quaternion.Euler(270,Random.Range(0,359),0));
							susuki_flag[i] = true;
						}
					} else {
						susuki_flag[i] = false;
					}
				}//for

				//---------
				// 木
				//---------
				for (int i=0;i<cnt_tree;i++) {
					dist = Vector3.Distance(myPos,tree[i]);
					if( dist < MAX_DIST ) {
						if( tree_flag[i] == false ) {
							//--生成--//
							Instantiate(inst_tree, tree[i], Quaternion.Euler(270,Random.Range(0,359),0));
							tree_flag[i] = true;
						}
						
					} else {
						tree_flag[i] = false;
					}
				}//for
			
				// Runs after all spawning with the same myPos; spawning tests < MAX_DIST and
				// removal > MAX_DIST, so at exactly MAX_DIST an instance is neither spawned nor
				// removed while its flag still clears.
				searchInst("nearObj");
				cnt = 0;
			}
		}
	}

	/// <summary>
	/// Uses myPos as Update last set it; before the first pass that is its inspector value.
	/// </summary>
	public void searchInst(string TAG){
		GameObject[] nearobj;
		nearobj = GameObject.FindGameObjectsWithTag(TAG);
		float dd = 0;
		foreach (GameObject go in nearobj)
		{
				dd = Vector3.Distance(myPos,go.transform.position);
				if( dd > MAX_DIST ) {
					Destroy(go);
			}
		}//for
	}



}
