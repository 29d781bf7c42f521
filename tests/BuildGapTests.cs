using System.Linq;
using UnityEngine;
using Xunit;

public class BuildGapTests : EngineTest
{
	static void StartGameManager(bool resetGameState)
	{
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.logoMusic = AudioClip.Create("logo", 100, 1, 100, false);
		gm.resetGameState = resetGameState;
		Host.Frames(1);
		Object.Destroy(gm.gameObject);
		Host.Frames(1);
	}

	[Fact]
	public void FirstRunFlagIsReadThenStoredAndResetGameStateClearsIt()
	{
		StartGameManager(false);
		Assert.False(PlayerPrefsX.setInitialState);
		Assert.True(PlayerPrefsX.GetBool("iniState"));
		StartGameManager(false);
		Assert.True(PlayerPrefsX.setInitialState);
		StartGameManager(true);
		Assert.False(PlayerPrefsX.setInitialState);
		Assert.True(PlayerPrefsX.GetBool("iniState"));
	}

	static string[] Submit(int score, string name)
	{
		int[] scores = { 500, 400, 300, 200, 100 };
		for (int i = 0; i < scores.Length; i++)
		{
			PlayerPrefs.SetString("sName" + i, "P" + i);
			PlayerPrefs.SetInt("sScore" + i, scores[i]);
		}
		HighScore hs = new GameObject("HighScore").AddComponent<HighScore>();
		hs.input = new GameObject("NameInput").AddComponent<UIInput>();
		hs.input.value = name;
		GameManager.Instance.GameScore = score;
		hs.OnSubmit();
		return Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString("sName" + i) + ":" + PlayerPrefs.GetInt("sScore" + i)).ToArray();
	}

	[Fact]
	public void ScoreBetweenTwoEntriesLandsBetweenThemAndPushesTheLastOut()
	{
		Assert.Equal(new[] { "P0:500", "P1:400", "P2:300", "Bob:250", "P3:200" }, Submit(250, "Bob"));
	}

	[Fact]
	public void EmptyNameIsStoredAsDefault()
	{
		Assert.Equal("Default:900", Submit(900, "")[0]);
	}

	[Fact]
	public void ShatteredBlockFliesApartThenIsGone()
	{
		GameObject block = GameObject.CreatePrimitive(PrimitiveType.Cube);
		SplitMeshIntoTriangles split = block.AddComponent<SplitMeshIntoTriangles>();
		split.StartCoroutine(split.SplitMesh());
		Assert.False(block.GetComponent<MeshRenderer>().enabled);
		Assert.False(block.GetComponent<Collider>().enabled);
		Assert.Equal(13, block.GetComponentsInChildren<Transform>().Length);
		Transform piece = block.transform.GetChild(0);
		float start = Vector3.Distance(piece.position, block.transform.position);
		Host.Seconds(0.5f);
		Assert.True(Vector3.Distance(piece.position, block.transform.position) > start);
		Host.Seconds(0.6f);
		Assert.True(block == null);
		Assert.True(piece == null);
	}
}
