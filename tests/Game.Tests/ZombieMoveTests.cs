using UnityEngine;
using Xunit;

// The zombie moves. A zombie is built as its prefab would be (ZombieScript with its sprite,
// animation and audio, the move kind and time in m_iTempMove / m_fTempSpeed), then sent SetMove as
// ZombieManagerScript.CreateZombie sends it; the move component that SetMove adds runs in the frame loop.
public class ZombieMoveTests : EngineTest
{
	const float START_Z = 10f;
	const float END_LINE = 4f;			// ZombieScript.END_ZOMBIE_LINE's prefab value

	static ZombieScript MakeZombie(ZOMBIE_MOVE move, float fTime, Transform parent = null)
	{
		ZombieScript zombie = GamePlayTests.BuildZombie<ZombieScript>(parent, START_Z, prefab =>
		{
			prefab.animation["walk"].wrapMode = WrapMode.Loop;
			prefab.animation["attack"].wrapMode = WrapMode.Loop;
			prefab.m_iTempMove = (int)move;
			prefab.m_fTempSpeed = fTime;
			prefab.m_strAniJump = new string[] { "jump0", "jump1", "jump2" };
		});
		zombie.SendMessage("SetMove", move);
		return zombie;
	}

	// Each kind that SetMove gives a move component, over 7 s with a 2 s move time: forward to the end
	// line (or, for the bubbles, not forward), sideways within the lane, up off the ground.
	[Theory]
	[InlineData(ZOMBIE_MOVE.MOVE_BASE, END_LINE, false, false, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_LEFTSIDE, END_LINE, true, false, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_RIGHTSIDE, END_LINE, true, false, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_JUMP, END_LINE, false, true, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_ONEJUMP, END_LINE, false, true, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_FLY, END_LINE, false, true, 0.5f)]
	[InlineData(ZOMBIE_MOVE.MOVE_DOWN, END_LINE, false, true, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_CHANGESPEED, END_LINE, false, false, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE, END_LINE, true, false, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLESIDE, START_Z, true, false, 0f)]
	[InlineData(ZOMBIE_MOVE.MOVE_ZOOZOOBUBBLEWAIT, START_Z, false, false, 0f)]
	public void EachMoveKindMovesTheZombieItsWay(ZOMBIE_MOVE move, float endZ, bool sideways, bool up, float endY)
	{
		ZombieScript zombie = MakeZombie(move, 2f);
		if (move == ZOMBIE_MOVE.MOVE_FLY)
			zombie.SendMessage("SetFlyHeight", 0.5f);		// as CreateZombie does for a flying zombie

		float maxSide = 0f, maxY = 0f, minZ = START_Z;
		for (int i = 0; i < 420; i++)
		{
			Engine.Step();
			Vector3 p = zombie.transform.position;
			maxSide = Mathf.Max(maxSide, Mathf.Abs(p.x));
			maxY = Mathf.Max(maxY, p.y);
			minZ = Mathf.Min(minZ, p.z);
			Assert.InRange(p.x, -0.8f, 0.8f);			// the lane
		}

		Vector3 end = zombie.transform.position;
		Assert.Empty(m_errors);
		Assert.Equal(endZ, end.z, 3);
		Assert.True(minZ >= END_LINE - 0.001f, "passed the end line: " + minZ);
		Assert.Equal(sideways, maxSide > 0.3f);
		Assert.Equal(up, maxY > 0.3f);
		Assert.Equal(endY, end.y, 3);
	}

	// Reaching the line: clamped onto it, the move component stops, the zombie turns to its attack.
	[Fact]
	public void ZombieReachingTheEndLineStopsThereAndAttacks()
	{
		ZombieScript zombie = MakeZombie(ZOMBIE_MOVE.MOVE_BASE, 1f);
		MoveDirectScript mover = zombie.GetComponent<MoveDirectScript>();

		Engine.Step(30);
		Assert.InRange(zombie.transform.position.z, END_LINE + 1f, START_Z - 1f);
		Assert.True(zombie.animation.IsPlaying("walk"));

		Engine.Step(40);
		Assert.Equal(END_LINE, zombie.transform.position.z);
		Assert.False(mover.enabled);
		Assert.True(zombie.animation.IsPlaying("attack"));
		Engine.Step(30);
		Assert.Equal(END_LINE, zombie.transform.position.z);
		Assert.Empty(m_errors);
	}

	// A hit speeds a change-speed zombie up 3.5 times, once.
	[Fact]
	public void HitChangeSpeedZombieRunsThreeAndAHalfTimesFasterOnce()
	{
		ZombieScript zombie = MakeZombie(ZOMBIE_MOVE.MOVE_CHANGESPEED, 20f);
		zombie.Energy = 100f;

		float Step()
		{
			float z = zombie.transform.position.z;
			Engine.Step();
			return z - zombie.transform.position.z;
		}
		float before = Step();
		zombie.HeadShot(1f);
		float after = Step();
		zombie.HeadShot(1f);
		float again = Step();

		Assert.Equal(before * 3.5f, after, 4);
		Assert.Equal(after, again, 4);
	}

	// The zombies hang under ZombieManagerScript's object; one dropping in must land where it fell,
	// on the end line, wherever that object stands.
	[Fact]
	public void DownZombieUnderAnOffsetManagerLandsOnTheEndLine()
	{
		GameObject manager = new GameObject("ZombieManager");
		manager.transform.position = new Vector3(0.5f, 1f, 3f);
		ZombieScript zombie = MakeZombie(ZOMBIE_MOVE.MOVE_DOWN, 1f, manager.transform);

		Engine.Step(120);

		Vector3 p = zombie.transform.position;
		Assert.Equal(0f, p.x, 3);
		Assert.Equal(0f, p.y, 3);
		Assert.Equal(END_LINE, p.z, 3);
	}
}
