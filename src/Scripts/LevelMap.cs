/*
 * Editor tool that builds a grid of x by z random land tiles under this object and sorts them into
 * two column bands, one per hero, which the level scripts use as button spots and patrol targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMap : MonoBehaviour {

	public GameObject[] prefabLand;
	public int x= 20;
	public int z= 20;

	public int xminHero1 = 0;
	public int xmaxHero1 = 5;
	public int xminHero2 = 8;
	public int xmaxHero2 = 13;

	public float minY= -0.1f;
	public float maxY= 0.1f;
	public float scalex= 2f;
	public float scalez= 2f;

	public List<GameObject> createdLand = new List<GameObject>();
	public List<GameObject> landHero1 = new List<GameObject>();
	public List<GameObject> landHero2 = new List<GameObject>();

	[ContextMenu("Take Fill")]
	void Fill(){
		Clear();
		GameObject go;
		int iGo; 
		for (int i = 0; i < x; i++) {
			for (int j = 0; j < z; j++) {
				iGo = Random.Range(0, prefabLand.Length);
				go = Instantiate(prefabLand[iGo], transform.position+ new Vector3(i*scalex, Random.Range(minY, maxY), j*scalez), Quaternion.identity) as GameObject;
				go.transform.parent = this.transform;
				go.name = string.Format("{0}{1}",i,j);	
				createdLand.Add(go);
				// Bands are half-open column ranges: with the defaults, columns 0 to 4 go to hero
				// 1 and 8 to 12 to hero 2, 100 tiles each on a 20-deep grid.
				if(i >= xminHero1 && i < xmaxHero1)landHero1.Add(go);
				if(i >= xminHero2 && i < xmaxHero2)landHero2.Add(go);
			}
		}
	}
	[ContextMenu("Take Clear")]
	void Clear(){
		for (int i = 0; i < createdLand.Count; i++) {
			DestroyImmediate(createdLand[i]);
		}
		createdLand.Clear();
		landHero1.Clear();
		landHero2.Clear();
	}
}
