/*
 * Draws a rotating minimap. Each frame the police car's XZ offset from the MapCenter object
 * becomes the player icon's position, and the map slides the opposite way to keep the player
 * centred. The map parent eases toward the car's heading. Other tracked objects are kept as radar
 * points updated with the same centre and scale. Without a MapCenter object, Update does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMap : MonoBehaviour {
	public Transform mapcenter;
	public Transform policeCar;

	public Transform player;

	public Transform map;
	public Transform mapParent;

	public GameObject othersptite;
	public float mapscale = 1;
	public float mapRange = 0.62f;

	private bool isCanUse;
	private Vector3 savePostion;
	private Vector3 makePositon;

	public List<RadarPoint> otherPlayers = new List<RadarPoint>();

	void Start () {
		mapcenter = GameObject.Find ("MapCenter")?.transform;
		if (mapcenter) {
			isCanUse = true;		
		}
	}

	public void AddOtherPlayer(Transform otherTarget)
	{
		RadarPoint _point = new RadarPoint ();
		_point.target = otherTarget;
		GameObject newPoint =(GameObject)Instantiate(othersptite);
		tk2dSprite sp = newPoint.GetComponent<tk2dSprite>();

		_point.raderPointSprite = sp;
		_point.radarPoint = sp.transform;

		sp.transform.parent = map;
		_point.nomralSpriteName = "mapplayer";
		_point.ousideSpriteName = "mapplayerpoint";

		sp.transform.localScale = Vector3.one;

		otherPlayers.Add(_point);
	}

	public void RemovePlay(Transform otherTarget)
	{
		for (int i=0;i<otherPlayers.Count;i++) {
			if(otherPlayers[i].target == otherTarget)
			{
				Destroy(otherPlayers[i].raderPointSprite.gameObject);
				otherPlayers.Remove(otherPlayers[i]);
				break;
			}
		}		
	}
	
	// Update is called once per frame
	void Update () {
		if (isCanUse) {
			savePostion = policeCar.position - mapcenter.position;
			
			savePostion.x = savePostion.x / mapscale;
			// World z becomes map y; e.g. offset (30, 0, -10) with mapscale 10 gives (3, -1),
			// drawn at z -0.1.
			savePostion.y = savePostion.z / mapscale;
			makePositon = savePostion;
			makePositon.z = -0.1f;
			player.localPosition = makePositon;

			player.localEulerAngles = new Vector3(0,0,-policeCar.rotation.eulerAngles.y);
			map.transform.localPosition = new Vector3(-player.localPosition.x,-player.localPosition.y,map.localPosition.z);

			// A lerp factor of deltaTime covers only a fraction of the gap each frame, so the map
			// turns gradually.
			mapParent.transform.rotation = Quaternion.Lerp(mapParent.transform.rotation,Quaternion.Euler(0,0, policeCar.rotation.eulerAngles.y),1*Time.deltaTime);

			for (int i=0;i<otherPlayers.Count;i++)
			{
				otherPlayers[i].UpdateMapPosition(mapParent,mapcenter,mapscale,mapRange);
			}


		}
	}
}
