/*
 * Serializable record pairing an icon sprite with a price and count.
 */
using System;
using UnityEngine;
/*
 * weapon 数量管理类
 */
[Serializable]
public  class weaponData
{
	public Sprite weaponIcon;
	
	public int price;
	public int number;
}
