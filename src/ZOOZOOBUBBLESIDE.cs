/*
 * Move state that pins the owner to its parent while that parent is tagged Bubble, keeping Attack
 * blocked. Once the parent is gone or has another tag, it releases Attack and sets AnimEvent.
 */
using UnityEngine;

public class ZOOZOOBUBBLESIDE : NZMoveBase
{
	public override void Init(GameObject kOwner)
	{
		base.Init(kOwner);
	}

	public override void MoveInit()
	{
		CMAIN.SetStateEvent("Attack", true, EventState.BLOCK);
		CMAIN.FactorEvnetCode(770);
	}

	public override void MoveUpdate(Vector3 v)
	{
		Transform parent = from._Parent;
		if (parent == null || !(parent.gameObject.tag == "Bubble"))
		{
			from.AnimEvent = true;
			CMAIN.SetStateEvent("Attack", false, EventState.NONE);
			return;
		}
		Vector3 position = parent.position;
		// The owner keeps its own z, so only x and y follow the parent.
		position.z = base.transform.position.z;
		p2d.ChasePos000(position, from.STAT.MOVESPEED * 1.1f);
		p2d.transform.position = position;
	}

	public override void OnHit(AtkObject cAtkObj)
	{
		base.OnHit(cAtkObj);
	}
}
