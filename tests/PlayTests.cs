/*
 * Plays the Game scene through the commands and helpers of GameTest and checks what a player would
 * see: the count-down, hops, shots, rows, pickups, crashes, the HUD and the menu buttons. Most
 * tests begin with ToGame, which sends OnLoadGame and waits until the count-down is over. Shoot
 * and Crash then place blocks or find them relative to the ship and step frames until the effect
 * has landed. Many waits are set just past the game's own timings, so changing a duration in the
 * game moves which assertions hold.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What the Game scene does, played through the start.
/// </summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// GameObject.Find only returns active objects, so this is true only if the object exists and
	/// is active.
	/// </summary>
	static bool Active(string name) { return Find(name) != null; }

	/// <summary>
	/// A new game's shield count is 0: one Lightning gives 1 and lights no HUD shield icon.
	/// </summary>
	void ShieldCountStartsAtNone()
	{
		// Shared by two tests that reach a fresh Game scene, by leaving for the menu or by
		// restarting, after a Lightning was picked up. The earlier shield must not carry over.
		Assert.Equal(0, GameManager.Instance.PlayerShield);
		Shoot("Lightning");
		Assert.Equal(1, GameManager.Instance.PlayerShield);
		Assert.False(Active("ShieldIcon1"));
	}

	[Fact]
	public void CountDownThenLivesAreSetAndTheShipStarts()
	{
		Play("send GameManager OnLoadGame", "wait 3.1");
		// At 3.1 s only the first digit is showing and it is still scaling, with x between 1.5 and
		// 1.99. The game music plays at 0.6 during the count-down.
		Assert.True(Active("Count3") && !Active("Count2") && !Active("Count1"));
		Assert.InRange(Find("Count3").transform.localScale.x, 1.5f, 1.99f);
		Assert.NotNull(Find("Count Down Sound"));
		Assert.Equal(0.6f, Find("GameMusicObject").GetComponent<AudioSource>().volume);
		Assert.False(Ship.GetComponent<Ship>().startMovement);
		Play("wait 1");
		Assert.True(Active("Count2") && Active("Count3"));
		Play("wait 1");
		Assert.True(Active("Count1"));
		// By the third digit, the first one is still active but has faded to alpha 0.
		Assert.Equal(0f, Find("Count3").GetComponent<UILabel>().alpha);
		Play("wait 1.1");
		// At 6.2 s the digits are gone, and lives, the HUD and ship movement have all started.
		Assert.False(Active("Count1") || Active("Count2") || Active("Count3"));
		Assert.Equal("Points", Text("PointsTitle"));
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		Assert.Equal("3", Text("LivesCount"));
		Assert.True(Ship.GetComponent<Ship>().startMovement);
		Assert.True(Ship.position.z > 0);
		Shoot("Lightning");
		// Leaves for the menu and starts a new game, so the check below runs on a new game.
		Play("send MenuButton OnClick", "wait 1.1", "send MenuManager OnClickPlay", "wait 6.2");
		ShieldCountStartsAtNone();
	}

	[Fact]
	public void KeyboardHopsOneLaneWithTheRollAnimation()
	{
		ToGame();
		Play("right");
		Animation roll = Ship.GetComponent<Animation>();
		Assert.True(roll.isPlaying);
		Assert.Equal("ShipRollRight", roll.clip.name);
		Play("wait 0.6");
		// After 0.6 s the hop to the next lane, 2 units over, is not finished yet.
		Assert.InRange(Ship.position.x, 1.5f, 1.99f);
		Play("wait 0.1", "left");
		Assert.Equal("ShipRollLeft", roll.clip.name);
		Play("wait 0.7");
		// Hopping left from lane 2 ends exactly on x 0.
		Assert.Equal(0f, Ship.position.x);
	}

	[Fact]
	public void TouchButtonsHopOneLane()
	{
		ToGame();
		Play("send Ship OnMoveRight", "wait 1");
		Assert.Equal(2f, Ship.position.x);
		Play("send Ship OnMoveLeft", "wait 1", "send Ship OnMoveLeft", "wait 1");
		// One right and two lefts go 0 → 2 → 0 → -2.
		Assert.Equal(-2f, Ship.position.x);
	}

	[Fact]
	public void ShotsLeaveFromTheLaneAtTheRateAndForceForTheSpeedWithFlashAndSound()
	{
		ToGame();
		Rigidbody bullet = NextShot().GetComponent<Rigidbody>();
		Weapon weapon = Ship.GetComponent<Weapon>();
		// At normal speed the next shot is due 1.25 s later.
		Assert.Equal(Time.time + 1.25f, weapon.nextFireTime, 3);
		// A force of 250 over one 0.02 s physics step, divided by the mass. With the mass of 0.2
		// that the fast-speed test uses, that is 25 units per second along z.
		Assert.Equal(new Vector3(0, 0, 250 * 0.02f / bullet.mass), bullet.velocity);
		Assert.Equal(Ship, Find("MuzzleFlash(Clone)").transform.parent);
		Assert.NotNull(Find("Audio-ShipFire"));
	}

	[Fact]
	public void RowsComeUpAheadAsTheShipRunsAndGoBackOnReset()
	{
		ToGame();
		// Four floors are 8 apart, each holding a row of 3 blocks, which gives 12 blocks.
		Assert.Equal(new[] { 8f, 16f, 24f, 32f }, All<BlockManager>().Select(f => f.transform.position.z));
		Assert.Equal(12, All<Block>().Length);
		Until(() => Ship.position.z > 10.5f);
		// Once the ship is past the first floor, Floor1 moves to the far end, 8 + 4 × 8 = 40, and
		// gets a new row of 3.
		Assert.Equal(40f, Find("Floor1").transform.position.z);
		Assert.Equal(3, All<Block>().Count(b => b.transform.position.z == 40f));
		// The ship is stopped first so that it does not move on into the rows that the reset
		// rebuilds.
		Ship.GetComponent<Ship>().SetMovementState(false);
		GameEventManager.TriggerGameReset();
		Play("wait 0.02");
		Assert.Equal(new[] { 8f, 16f, 24f, 32f }, All<BlockManager>().Select(f => f.transform.position.z));
		Assert.Equal(3, All<Block>().Count(b => b.transform.position.z == 8f));
	}

	[Fact]
	public void ShotBlockShattersAddsItsPointsAndShowsItsLabel()
	{
		ToGame();
		Block block = Shoot("Block3");
		Assert.Equal(scoreAtShot + 1000, GameManager.Instance.GameScore);
		Assert.Equal("1000", block.pointObj.GetComponent<UILabel>().text);
		Assert.True(block.pointObj.activeSelf);
		// The shattered block holds 13 mesh renderers, its own included. The piece distances below
		// show them flying apart.
		Assert.Equal(13, block.GetComponentsInChildren<MeshRenderer>().Length);
		Assert.NotNull(Find("Audio-MaxPoints"));
		Transform piece = block.transform.GetChild(1);
		float start = Vector3.Distance(piece.position, block.transform.position);
		Play("wait 0.5");
		Assert.True(Vector3.Distance(piece.position, block.transform.position) > start);
		Play("wait 0.6");
		// The block is gone 1.1 s after the hit.
		Assert.True(block == null);
	}

	[Fact]
	public void PickupsGiveALifeAShieldAndABombThatClearsTheRows()
	{
		ToGame();
		Crash();
		// 4.1 s covers the crash, the respawn and the ship starting again, as traced in the shield
		// test below.
		Play("wait 4.1");
		Assert.Equal(2, GameManager.Instance.PlayerLives);
		Shoot("Life");
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		Play("wait 0.65");
		// The life icons need about 0.65 s to show the new count.
		Assert.True(Active("Life1") && Active("Life2") && Active("Life3"));
		Shoot("Lightning");
		Assert.True(Ship.GetComponent<Ship>().shieldGOOn.activeSelf);
		Assert.Equal(1, GameManager.Instance.PlayerShield);
		Block[] rows = All<Block>();
		Shoot("Bomb");
		Play("wait 0.1");
		Assert.NotNull(Find("BigBomb(Clone)"));
		// The bomb spawns BigBomb, which breaks every block that existed before it. BigBomb is
		// gone within another 0.2 s.
		Assert.All(rows, b => Assert.False(Whole(b)));
		Play("wait 0.2");
		Assert.Null(Find("BigBomb(Clone)"));
	}

	[Fact]
	public void ShieldAbsorbsACrashThenACrashCostsALifeAndTheShipRespawnsWithRowsReset()
	{
		ToGame();
		Shoot("Lightning");
		Block hit = Crash();
		// With one shield, the crash breaks the block but keeps the lives. The shield count drops
		// to 0 and the ship shows ShieldOff.
		Assert.False(Whole(hit));
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		Assert.Equal(0, GameManager.Instance.PlayerShield);
		Assert.False(Active("ShieldOn"));
		Assert.True(Active("ShieldOff"));
		Crash();
		Assert.Equal(2, GameManager.Instance.PlayerLives);
		Assert.NotNull(Find("ShipExplosion(Clone)"));
		// A crash without a shield explodes the ship, hides it and shakes the camera with an
		// iTween component.
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Assert.False(Ship.GetComponent<MeshRenderer>().enabled);
		Play("wait 2");
		Assert.True(Active("Life1") && Active("Life2") && !Active("Life3"));
		Assert.Equal(new Vector3(0, 0.55f, 0), Ship.position);
		Assert.Equal(8f, Find("Floor1").transform.position.z);
		// Two seconds after the crash the ship is back at the start, Floor1 is reset to z 8 and
		// the camera is back at (0, 5, -6). The ship only moves again about 4 s after the crash.
		Assert.Equal(new Vector3(0, 5, -6), Camera.main.transform.position);
		Play("wait 2.1");
		Assert.True(Ship.position.z > 0);
	}

	[Fact]
	public void HudCountsScoreDistanceCoinsAndShowsNewHighScoreOnceTheSavedBestIsBeaten()
	{
		// A saved best of 50 means the first points scored beat it.
		PlayerPrefs.SetInt("sScore0", 50);
		ToGame();
		Play("wait 2");
		Assert.Equal("1", Text("Coins"));
		Assert.NotNull(Find("Coin"));
		// The distance shown and stored is the ship's z, truncated to an int.
		Assert.Equal(((int)Ship.position.z).ToString(), Text("Distance"));
		Assert.Equal((int)Ship.position.z, GameManager.Instance.GameDistance);
		GameEventManager.TriggerGameScoreUpdate(100);
		Play("wait 0.02");
		// The score label counts up toward GameScore over several frames instead of jumping to it.
		Assert.True(int.Parse(Text("Score")) < GameManager.Instance.GameScore);
		Assert.Equal("New High Score!", Text("GameMessage"));
		Until(() => Text("Score") == GameManager.Instance.GameScore.ToString());
		Play("wait 2");
		// The Coin object is gone by this time.
		Assert.Null(Find("Coin"));
	}

	[Fact]
	public void PauseStopsTheGameAndPressedAgainGoesOn()
	{
		ToGame();
		float z = Ship.position.z;
		Play("send PauseButton OnClick", "wait 1");
		Assert.Equal("Game Paused!", Text("PauseMessage"));
		// While paused, the message slides to y 0 and the ship holds its z. Pressing again slides
		// it back to y 500, and the ship goes on by more than 2 units in a second.
		Assert.Equal(0f, Find("PauseMessage").transform.localPosition.y);
		Assert.Equal(z, Ship.position.z);
		Play("send PauseButton OnClick", "wait 1");
		Assert.Equal(500f, Find("PauseMessage").transform.localPosition.y);
		Assert.True(Ship.position.z > z + 2);
	}

	[Fact]
	public void PopupSlidesOutAndBackStoppingTheShipWithItsCollidersOffWhileItSlides()
	{
		ToGame();
		Transform popup = Find("Popup").transform;
		Collider button = Find("RestartButton").GetComponent<Collider>();
		Play("send PopupButton OnClick", "wait 0.5");
		Assert.False(button.enabled);
		// In the middle of the slide, the popup is between its two positions and its buttons'
		// colliders are off.
		Assert.InRange(popup.localPosition.y, -200f, 90f);
		float z = Ship.position.z;
		Play("wait 0.6");
		// Fully open, the popup is at (-750, -210, -10), the arrow has turned to 270 degrees and
		// the ship is stopped.
		Assert.Equal(new Vector3(-750, -210, -10), popup.localPosition);
		Assert.True(button.enabled);
		Assert.Equal(270f, Find("Arrow").transform.localEulerAngles.z, 3);
		Assert.Equal(z, Ship.position.z);
		Play("send PopupButton OnClick", "wait 1.1");
		// Closed again, the popup is at (-750, 100, -1), the arrow is at 90 degrees and the ship
		// has moved on.
		Assert.Equal(new Vector3(-750, 100, -1), popup.localPosition);
		Assert.Equal(90f, Find("Arrow").transform.localEulerAngles.z, 3);
		Assert.True(Ship.position.z > z);
	}

	[Fact]
	public void RestartZeroesTheHudAndReloadsTheGameWithFreshState()
	{
		ToGame();
		Play("wait 3");
		GameManager.Instance.PlayerName = "Ace";
		Shoot("Lightning");
		Assert.True(GameManager.Instance.GameDistance > 0);
		Play("send RestartButton OnClick");
		// The score label is zeroed at once, and the reload comes about a second later.
		Assert.Equal("0", Text("Score"));
		Assert.Contains("Scene Game", Play("wait 1.1"));
		Assert.Equal(0, GameManager.Instance.GameScore);
		Assert.Equal(0, GameManager.Instance.GameDistance);
		// After the reload, the player name is back to "Default" and score, distance and lives are
		// at their starting values.
		Assert.Equal("Default", GameManager.Instance.PlayerName);
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		Assert.Equal(0f, Ship.position.z);
		Play("wait 6.2");
		ShieldCountStartsAtNone();
	}

	[Fact]
	public void MenuAndScoresButtonsEndTheRunThenLeave()
	{
		ToGame();
		Play("send MenuButton OnClick");
		// The button ends the run at once by setting lives to 0, and the ship stays still until
		// the scene changes between 0.9 and 1.1 s.
		Assert.Equal(0, GameManager.Instance.PlayerLives);
		float z = Ship.position.z;
		Assert.DoesNotContain("Scene", Play("wait 0.9"));
		Assert.Equal(z, Ship.position.z);
		Assert.Contains("Scene Menu", Play("wait 0.2"));
		ToGame();
		Play("send ScoresButton OnClick");
		Assert.Equal(0, GameManager.Instance.PlayerLives);
		Assert.Contains("Scene LeaderBoard", Play("wait 1.1"));
	}

	[Fact]
	public void AudioButtonMutesTheGameMusicAndBringsItBack()
	{
		ToGame();
		AudioSource music = Find("GameMusicObject").GetComponent<AudioSource>();
		Play("send AudioButton OnClick");
		Assert.Equal(0f, music.volume);
		Play("send AudioButton OnClick");
		// The toggle switches between 0 and 1, not back to the 0.6 used during the count-down.
		Assert.Equal(1f, music.volume);
	}

	[Fact]
	public void CoinSpinsAndTouchedByTheShieldRisesFadesIsCountedOnceAndRemoved()
	{
		ToGame();
		Transform coin = Find("Coin").transform;
		Quaternion spin = coin.rotation;
		Ship.GetComponent<Ship>().shieldGOOn.SetActive(true);
		Play("wait 0.02");
		// The dot product of the coin's up vectors before and after is cos 6°, so the coin turns 6
		// degrees in this short wait.
		Assert.Equal(Math.Cos(6 * Math.PI / 180), Vector3.Dot(spin * Vector3.up, coin.rotation * Vector3.up), 3);
		Until(() => !coin.GetComponent<Collider>().enabled);
		// With the shield on, the coin is taken while the ship is still short of z 4.35.
		Assert.True(Ship.position.z < 4.35f);
		Play("wait 1.6");
		Assert.Equal(2.55f, coin.position.y, 3);
		Assert.Equal(0f, coin.GetComponent<Renderer>().material.color.a);
		// The coin rises to y 2.55 and fades to alpha 0, and it is counted only once.
		Assert.Equal("1", Text("Coins"));
		Play("wait 0.5");
		Assert.True(coin == null);
	}
}
