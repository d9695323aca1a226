using UnityEngine;

/// <summary>
/// One point on the minimap for another car, placed as MiniMap places the player's marker. Past
/// mapRange from the map's centre it is held at the edge and shows the outside sprite.
/// </summary>
public class RadarPoint {
	public Transform target;
	public tk2dSprite raderPointSprite;
	public Transform radarPoint;
	public string nomralSpriteName;
	public string ousideSpriteName;

	public void UpdateMapPosition(Transform mapParent, Transform mapcenter, float mapscale, float mapRange)
	{
		Vector3 offset = target.position - mapcenter.position;
		radarPoint.localPosition = new Vector3 (offset.x / mapscale, offset.z / mapscale, -0.1f);

		Vector3 onMap = mapParent.InverseTransformPoint (radarPoint.position);
		Vector2 flat = onMap;
		if (flat.magnitude > mapRange) {
			flat = flat.normalized * mapRange;
			radarPoint.position = mapParent.TransformPoint (new Vector3 (flat.x, flat.y, onMap.z));
			raderPointSprite.SetSprite (ousideSpriteName);
		} else {
			raderPointSprite.SetSprite (nomralSpriteName);
		}
	}
}
