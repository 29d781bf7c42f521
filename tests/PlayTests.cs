using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void TouchButtonsHopOneLane()
	{
		ToGame();
		Play("send Ship OnMoveRight", "wait 1");
		Assert.Equal(2f, Ship.position.x);
		Play("send Ship OnMoveLeft", "wait 1", "send Ship OnMoveLeft", "wait 1");
		Assert.Equal(-2f, Ship.position.x);
	}

	[Fact]
	public void HudCountsDistanceCoinsAndShowsNewHighScoreOnceTheSavedBestIsBeaten()
	{
		PlayerPrefs.SetInt("sScore0", 50);
		ToGame();
		Play("wait 2");
		Assert.Equal("1", Text("Coins"));
		Assert.NotNull(Find("Coin"));
		Assert.Equal(((int)Ship.position.z).ToString(), Text("Distance"));
		Assert.Equal((int)Ship.position.z, GameManager.Instance.GameDistance);
		GameEventManager.TriggerGameScoreUpdate(100);
		Play("wait 0.1");
		Assert.Equal("New High Score!", Text("GameMessage"));
		Play("wait 2");
		Assert.Null(Find("Coin"));
	}

	[Fact]
	public void PauseStopsTheGameAndPressedAgainGoesOn()
	{
		ToGame();
		float z = Ship.position.z;
		Play("send PauseButton OnClick", "wait 1");
		Assert.Equal("Game Paused!", Text("PauseMessage"));
		Assert.Equal(0f, Find("PauseMessage").transform.localPosition.y);
		Assert.Equal(z, Ship.position.z);
		Play("send PauseButton OnClick", "wait 1");
		Assert.Equal(500f, Find("PauseMessage").transform.localPosition.y);
		Assert.True(Ship.position.z > z + 2);
	}
}
