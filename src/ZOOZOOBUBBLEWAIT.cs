using UnityEngine;

/// <summary>
/// Waiting movement for a bubble zombie; it has no lifetime limit of its own.
/// </summary>
public class ZOOZOOBUBBLEWAIT : NZMoveBase
{
	public override void Init(GameObject kOwner)
	{
		base.Init(kOwner);
	}

	public override void MoveInit()
	{
		CMAIN.SetStateEvent("Attack", true, EventState.BLOCK);
		CMAIN.FactorEvnetCode(770);
		lifetime = -1f;
	}

	public override void MoveUpdate(Vector3 v)
	{
		if (from._Parent != null)
		{
			// While still parented, switch to move type 12, which is MOVE_ZOOZOOBUBBLESIDE in
			// ZOMBIE_MOVE, to follow the bubble.
			CMAIN.CHANGE_MOVETYPE(12);
		}
		else
		{
			CMAIN.SetStateEvent("Attack", false, EventState.NONE);
			from.AnimEvent = true;
		}
	}

	public override void OnHit(AtkObject cAtkObj)
	{
		base.OnHit(cAtkObj);
	}
}
