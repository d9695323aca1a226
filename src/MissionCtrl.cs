using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MissionInfo
{
	public string photoname;
}

/// <summary>
/// Root of a level prefab and of its mission tree: the level's reward and mission info. Skip ends
/// the mission info and starts the tree, once; the tree's completion wins the chase.
/// </summary>
public class MissionCtrl : MissionNode
{
	public int money;
	public List<MissionInfo> missionList;
	private bool started;

	public void Skip()
	{
		if (started)
			return;
		started = true;
		GameRunCtrl.GetSingle ().ui.skipButton.gameObject.SetActive (false);
		MissionStart ();
	}

	public override void MissionComplete()
	{
		// The root has no siblings to jump to.
		useJump = false;
		base.MissionComplete ();
		GameRunCtrl.GetSingle ().GameWin ();
	}
}
