/*
 * Plays one full run from logo to leaderboard: loader, menu, lane moves, crashes until no lives
 * remain, then entering a name and finding it and the score at the top of the board.
 */
using UnityEngine;
using Xunit;

public class WalkTests : GameTest
{
	[Fact]
	public void LogoToGameOverThenTheNameIsOnTheLeaderBoard()
	{
		string walk = Play("send LogoScreens OnLogosComplete", "wait 0.1", "send LogoManager OnStart", "wait 12", "show");
		Assert.Contains("Scene Intro", walk);
		Assert.Contains("ProgressPercent: 100 %", walk);
		walk = Play("send SceneLoader OnClickPlayGame", "wait 3.1", "send MenuManager OnClickPlay", "wait 6.2", "show");
		Assert.Contains("Scene Menu", walk);
		Assert.Contains("LivesCount: 3", walk);
		Assert.Contains("Ship: lane 0", walk);
		Assert.Equal(3, GameManager.Instance.PlayerLives);
		float lane = Ship.position.x;
		Play("right", "wait 1");
		// One move right shifts the ship by 2 units, and one move left returns it to its starting
		// lane.
		Assert.Equal(lane + 2, Ship.position.x);
		Play("left", "wait 1");
		Assert.Equal(lane, Ship.position.x);
		// walk still holds the show output taken before the moves, where spawned clones already
		// report a lane.
		Assert.Contains("(Clone): lane", walk);
		// Each crash is followed by 4.1 seconds, and the loop ends once PlayerLives reaches zero.
		while (GameManager.Instance.PlayerLives > 0)
		{
			Crash();
			Play("wait 4.1");
		}
		Assert.Contains("GameMessage: Game Over!", Play("show"));
		int score = GameManager.Instance.GameScore;
		Assert.True(score > 0);
		walk = Play("wait 1.6", "type NameInput Ace", "send HighScore OnSubmit", "send ScoresButton OnClick", "wait 1.1", "show");
		Assert.Contains("Scene LeaderBoard", walk);
		Assert.Contains("Name1: Ace", walk);
		Assert.Contains("Score1: " + score, walk);
	}
}
