/*
 * Drives the level select scene from the menu and checks the saved progress keys it sets and
 * reads, which stage and hole buttons it locks, the character picker and the ways out of the
 * scene. Each test starts as a new install, so the first PlayBtn is the first entry.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : Play
{
	/// <summary>
	/// Finds by name among active objects only, so the button's object must be shown.
	/// </summary>
	static Button Find(string name)
	{
		return GameObject.Find(name).GetComponent<Button>();
	}

	[Fact]
	public void FirstEntrySeedsPrefsOnceAndLocksStages()
	{
		Do("PlayBtn");
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 2 }, new[] { "lock", "env", "lock_env", "level_env1", "level_env5", "par100" }.Select(PlayerPrefs.GetInt));
		Assert.True(Find("Stage1").interactable);
		Assert.False(Find("Stage2").interactable);
		// Raising lock_env between visits shows that re-entry keeps the saved value and unlocks
		// stages up to it.
		PlayerPrefs.SetInt("lock_env", 3);
		Do("BackBtnMenu", "PlayBtn");
		Assert.Equal(3, PlayerPrefs.GetInt("lock_env"));
		Assert.True(Find("Stage3").interactable);
		Assert.False(Find("Stage4").interactable);
	}

	[Fact]
	public void StagePlayLocksHolesAndBackBtnUnlocks()
	{
		Do("PlayBtn");
		// With four holes of stage 2 open, Hole4 stays usable while Hole5 is locked and its Open
		// child hidden.
		PlayerPrefs.SetInt("level_env2", 4);
		Do("StagePlay 2");
		Assert.Equal(2, PlayerPrefs.GetInt("env"));
		Assert.False(Shown("Stages"));
		Assert.True(Find("Hole4").interactable);
		var hole5 = Find("Hole5");
		Assert.False(hole5.interactable);
		Assert.False(hole5.transform.GetChild(0).gameObject.activeSelf);
		Do("BackBtn");
		Assert.True(hole5.interactable);
		Assert.True(hole5.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Shown("Stages"));
		Assert.False(Shown("Holes"));
	}

	[Fact]
	public void PlayLevelOpensCharacterSelect()
	{
		Do("PlayBtn", "StagePlay 1", "PlayLevel 3");
		Assert.Equal(3, PlayerPrefs.GetInt("curStage"));
		Assert.Equal(1, GameManager.Instance.CurrentLevel);
		Assert.True(Shown("Character1"));
		Assert.False(Shown("Holes"));
	}

	[Fact]
	public void NextAndPrevMoveTheCharacterAndBackKeepsLocks()
	{
		Do("PlayBtn", "StagePlay 1", "PlayLevel 1", "NextBtn", "NextBtn", "NextBtn", "NextBtn", "NextBtn");
		Assert.Equal(5, GameManager.Instance.CharacterNo);
		Assert.True(Shown("Character6"));
		Assert.False(Shown("Character5"));
		Assert.False(Shown("Next"));
		Do("PreBtn", "PreBtn", "PreBtn", "PreBtn", "PreBtn");
		Assert.Equal(0, GameManager.Instance.CharacterNo);
		Assert.True(Shown("Character1"));
		Assert.False(Shown("Prev"));
		// Going back from the characters is expected to reset the pick to 0 and to leave Hole2,
		// past level_env1's value of 1, locked.
		Do("NextBtn", "BackBtnCharater");
		Assert.Equal(0, GameManager.Instance.CharacterNo);
		Assert.False(Shown("Character2"));
		Assert.False(Find("Hole2").interactable);
	}

	[Fact]
	public void PlayNowLoadsTheStageCourseAndTheOtherWaysOut()
	{
		Do("PlayBtn", "StagePlay 2", "PlayLevel 1", "PlayNow");
		Assert.Contains("adMob shows an interstitial", log.ToString());
		Assert.Contains("adMob hides the banner", log.ToString());
		Assert.Equal("Road", Engine.sceneName);
		// PlayNow left for the course scene, so the host restarts to get back to the menu.
		Host.Start();
		Do("PlayBtn", "BackBtnMenu");
		Assert.Equal(1, Application.loadedLevel);
		Do("PlayBtn", "GameQuit");
		Assert.True(Engine.quit);
	}
}
