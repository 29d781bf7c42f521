/*
 * Checks the game's rules and branches: the first-run flag, the order of the points table, the
 * scene-load buttons, row making by difficulty, collisions, limits on lives, time and lanes, and
 * the fast speed. Several tests set GameManager.Instance fields or call GameEventManager triggers,
 * then wait a frame or two for the scene to react. Submit refills a full table before each insert,
 * so its cases don't depend on one another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the game rests on.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// The new manager reuses the running manager's logoMusic. One frame runs its start-up, which
	/// reads the first-run flag and, with resetGameState, clears it.
	/// </summary>
	static void StartAnotherGameManager(bool resetGameState)
	{
		AudioClip logoMusic = GameManager.Instance.logoMusic;
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.logoMusic = logoMusic;
		gm.resetGameState = resetGameState;
		Host.Frames(1);
	}

	[Fact]
	public void FirstRunFlagIsReadThenStoredAndResetGameStateClearsIt()
	{
		Play("wait 0.02");
		// On the first run the flag reads false and is then stored as true. The next manager reads
		// it as true. A reset clears it, and the flag is then stored again.
		Assert.False(PlayerPrefsX.setInitialState);
		Assert.True(PlayerPrefsX.GetBool("iniState"));
		StartAnotherGameManager(false);
		Assert.True(PlayerPrefsX.setInitialState);
		StartAnotherGameManager(true);
		Assert.False(PlayerPrefsX.setInitialState);
		Assert.True(PlayerPrefsX.GetBool("iniState"));
	}

	static string[] Submit(int score, string name)
	{
		// Starts from P0:500 down to P4:100, so every case sees the same full table.
		SaveTopFive();
		HighScore hs = new GameObject("HighScore").AddComponent<HighScore>();
		hs.input = new GameObject("NameInput").AddComponent<UIInput>();
		hs.input.value = name;
		GameManager.Instance.GameScore = score;
		hs.OnSubmit();
		// Each entry reads as name:score, top first.
		return Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString("sName" + i) + ":" + PlayerPrefs.GetInt("sScore" + i)).ToArray();
	}

	[Fact]
	public void AScoreGoesInAtTheTopMiddleOrEndOfAFullTableAboveItsEqualsAndPushesTheLastOut()
	{
		// An empty name is stored as Default.
		Assert.Equal(new[] { "Default:900", "P0:500", "P1:400", "P2:300", "P3:200" }, Submit(900, ""));
		Assert.Equal(new[] { "P0:500", "P1:400", "P2:300", "Bob:250", "P3:200" }, Submit(250, "Bob"));
		// A score equal to an existing entry goes above it: the 300 lands at index 2, ahead of
		// P2's 300.
		Assert.Equal("Bob:300", Submit(300, "Bob")[2]);
		Assert.Equal("Bob:150", Submit(150, "Bob")[4]);
		// 50 is below every entry, so the table is left unchanged.
		Assert.Equal("P4:100", Submit(50, "Bob")[4]);
	}

	[Fact]
	public void EachLoadButtonLoadsItsSceneAfterOneSecond()
	{
		foreach (string button in new[] { "OnLoadLoader:Load", "OnLoadMenu:Menu", "OnLoadLeaderBoard:LeaderBoard",
			"OnLoadCredits:Credits", "OnLoadGame:Game" })
		{
			string[] parts = button.Split(':');
			// There is no load before 0.95 s, and one has happened by 1.05 s.
			Assert.DoesNotContain("Scene", Play("send GameManager " + parts[0], "wait 0.95"));
			Assert.Contains("Scene " + parts[1], Play("wait 0.1"));
		}
	}

	[Fact]
	public void EasyRowsHoldThreeAndHardRowsFourItemsOnDistinctLanes()
	{
		ToGame();
		// The ship is stopped so that only the reset rows lie at z 8 to 32.
		Ship.GetComponent<Ship>().SetMovementState(false);
		foreach (GameManager.GameDifficulty difficulty in new[] { GameManager.GameDifficulty.EASY, GameManager.GameDifficulty.HARD })
		{
			GameManager.Instance.gDifficulty = difficulty;
			for (int i = 0; i < 20; i++)
			{
				GameEventManager.TriggerGameReset();
				Play("wait 0.02");
				foreach (float z in new[] { 8f, 16f, 24f, 32f })
				{
					float[] lanes = All<Block>().Where(b => b.transform.position.z == z).Select(b => b.transform.position.x).ToArray();
					Assert.Equal(difficulty == GameManager.GameDifficulty.EASY ? 3 : 4, lanes.Length);
					Assert.Equal(lanes.Length, lanes.Distinct().Count());
					// The rows sit on seven lanes, 2 apart, from -6 to 6. Each row uses distinct
					// lanes.
					Assert.All(lanes, x => Assert.Contains(x, new[] { -6f, -4f, -2f, 0f, 2f, 4f, 6f }));
				}
			}
		}
	}

	[Fact]
	public void OnlyTheFirstOfSeveralBlocksTouchingTheShipAtOnceCosts()
	{
		ToGame();
		Place("Block0", Ship.position);
		Place("Block1", Ship.position);
		Play("wait 0.1");
		// Two blocks touch the ship in the same frame, but lives go only from 3 to 2.
		Assert.Equal(2, GameManager.Instance.PlayerLives);
	}

	[Fact]
	public void ShieldIconsFollowTheSecondShieldOnAndAShieldLeftKeepsTheShipShielded()
	{
		ToGame();
		Shoot("Lightning");
		Assert.False(Find("ShieldIcon1") != null);
		Shoot("Lightning");
		// The first shield lights no icon, and the second one lights ShieldIcon1.
		Assert.True(Find("ShieldIcon1") != null);
		Place("Block0", Ship.position);
		Play("wait 0.1");
		Assert.Equal(1, GameManager.Instance.PlayerShield);
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		Assert.True(Find("ShieldOn") != null);
		// A crash with two shields leaves one. The lives stay at 3, ShieldOn stays active and the
		// icon goes.
		Assert.Null(Find("ShieldIcon1"));
	}

	[Fact]
	public void ABulletRemovesItsWholeHierarchy()
	{
		ToGame();
		// The block is 4 lanes to the side and 3 ahead, so the ship does not touch it.
		Block block = Place("Block0", Ship.position + new Vector3(4, 0, 3));
		GameObject shot = new GameObject("Shot");
		GameObject part = GameObject.CreatePrimitive(PrimitiveType.Cube);
		part.tag = "Bullet";
		part.transform.parent = shot.transform;
		part.transform.position = block.transform.position;
		Play("wait 0.02");
		// A child tagged Bullet that touches a block takes its untagged parent with it, and the
		// block is broken.
		Assert.True(shot == null && part == null);
		Assert.False(block.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void LivesStayWithin0To3AndTheIconsEndShowingThatMany()
	{
		ToGame();
		GUIManager gui = Find("GUIManager").GetComponent<GUIManager>();
		GameEventManager.TriggerGameLivesUpdate(2);
		Assert.Equal("3", Text("LivesCount"));
		// Adding 2 at full lives keeps the count at 3.
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		GameEventManager.TriggerGameLivesUpdate(-5);
		gui.StartCoroutine(gui.OnAnimateLives(0.1f, 6));
		Assert.Equal("0", Text("LivesCount"));
		// Subtracting 5 stops at 0. After the icon animation runs, no life icon is left showing.
		Assert.Equal(0, GameManager.Instance.PlayerLives);
		Play("wait 0.65");
		Assert.DoesNotContain(gui.lives, life => life.activeSelf);
	}

	[Fact]
	public void TimeIsKeptWithin0And12Minutes()
	{
		ToGame();
		GameEventManager.TriggerGameTimesUpdate(1000);
		// 1000 is capped at 12:00, and -1000 is held at 00:00.
		Assert.Equal("12:00", Text("Time"));
		GameEventManager.TriggerGameTimesUpdate(-1000);
		Assert.Equal("00:00", Text("Time"));
	}

	[Fact]
	public void NoHopPastTheOuterLanesAndAPressThereIsDropped()
	{
		ToGame();
		Play("right", "wait 0.7", "right", "wait 0.7", "right", "wait 0.7", "right", "wait 0.7");
		// Three hops go 0 → 2 → 4 → 6. The fourth press at the outer lane is dropped, and the
		// touch button is dropped there too.
		Assert.Equal(6f, Ship.position.x);
		Play("send Ship OnMoveRight", "wait 0.7");
		Assert.Equal(6f, Ship.position.x);
		Play("left", "wait 0.7");
		Assert.Equal(4f, Ship.position.x);
	}

	[Fact]
	public void NoShotLeavesBetweenLanes()
	{
		ToGame();
		// Resetting nextFireTime makes a shot due right away, so the game may fire in any frame of
		// the hop.
		Ship.GetComponent<Weapon>().nextFireTime = 0;
		Play("right");
		while (Ship.GetComponent<GridMove>().isMoving)
		{
			// Every shot in flight is still at x 0 until the hop is over.
			Assert.All(All<Rigidbody>().Where(r => r.name == "Bullet(Clone)"), r => Assert.Equal(0f, r.transform.position.x));
			Host.Frames(1);
		}
	}

	[Fact]
	public void FastSpeedRunsHopsAndFiresFaster()
	{
		GameManager.Instance.gSpeed = GameManager.GameSpeed.FAST;
		ToGame();
		float z = Ship.position.z;
		Play("wait 1");
		// At fast speed the ship covers 6 units in a second.
		Assert.Equal(z + 6, Ship.position.z, 2);
		Weapon weapon = Ship.GetComponent<Weapon>();
		Assert.Equal(0.75f, weapon.fireRate);
		// With a force of 350: 350 × 0.02 / 0.2 = 35 units per second along z.
		Assert.Equal(350 * 0.02f / 0.2f, NextShot().GetComponent<Rigidbody>().velocity.z, 3);
		Play("right", "wait 0.4");
		// The hop finishes within 0.4 s.
		Assert.Equal(2f, Ship.position.x);
	}
}
