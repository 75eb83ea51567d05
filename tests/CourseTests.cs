/*
 * Plays each course by way of the level select and checks LevelManager's work from outside: what
 * the start shows, the timer, winning and losing, instruction and pause, the ways out and the
 * stage checks. Course taps through the menu, a stage, hole 1 and any character picks, then
 * PlayNow, and returns the new scene's LevelManager; stage 1 loads Grass, which has no timer, and
 * stage 2 loads Road, which has one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CourseTests : Play
{
	static LevelManager Course(int stage, params string[] picks)
	{
		Do("PlayBtn", "StagePlay " + stage, "PlayLevel 1");
		Do(picks);
		Do("PlayNow");
		return Script<LevelManager>();
	}

	[Fact]
	public void StartShowsTheCharacterLevelSpawnAndTimer()
	{
		// Two NextBtn taps move from character 0 to 2, and the players are named from 1, so
		// Player3 is the one expected.
		var course = Course(2, "NextBtn", "NextBtn");
		Assert.True(Shown("Player3"));
		Assert.False(Shown("Player1"));
		Assert.True(Shown("Hole"));
		Assert.Equal(course.Levels[0].SpawnPoint.position, course.PlayerMain.transform.position);
		Assert.True(Shown("Timer"));
		Do("NextStage");
		Assert.Equal(1, Application.loadedLevel);
		Course(1);
		Assert.False(Shown("Timer"));
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndLoses()
	{
		// The host gives each course a LevelTime of 75, and PlayNow's tap has already run one
		// frame.
		var timer = Course(2).Game_Elements.Timer_txt;
		Assert.Equal("01:14", timer.text);
		// This runs 3744 frames of 1/64 s, which is 58.5 s of engine time while timeScale is 1.
		Do("wait 58.5");
		Assert.Equal("00:16", timer.text);
		Assert.NotEqual(Color.red, timer.color);
		Do("wait 1");
		Assert.Equal("00:15", timer.text);
		Assert.Equal(Color.red, timer.color);
		Assert.True(Shown("CountDown"));
		Do("wait 15");
		Assert.Equal("00:00", timer.text);
		Assert.False(Shown("LevelFailed"));
		Do("wait 2");
		Assert.True(Shown("LevelFailed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LevelDoneWinsFinalCompletesAndGameOverLoses()
	{
		var course = Course(1);
		// Two entries give the course a second level after the first.
		course.Levels = new[] { course.Levels[0], course.Levels[0] };
		Do("WONMSG 2", "LevelDoneNow");
		Assert.Contains("PlayOneShot LevelComplete", log.ToString());
		Assert.False(Shown("Music"));
		Do("wait 6.5");
		Assert.Equal(2, Preferences.Instance.Level);
		Assert.Contains("Player1 plays IdleCheer2", log.ToString());
		// After WONMSG 2, WonSprite3 is expected because the sprites are named from 1.
		Assert.True(Shown("WonSprite3"));
		Assert.True(Shown("LevelComplete"));
		Assert.Equal(0, Time.timeScale);
		Do("RetryLevel", "FinalComp", "wait 6.5");
		Assert.True(Shown("FinalComplete"));
		Assert.False(Shown("LevelComplete"));
		Do("RetryLevel", "GameOverNow", "wait 2.5");
		Assert.Contains("PlayOneShot LevelFailed", log.ToString());
		Assert.True(Shown("LevelFailed"));
		Assert.Equal(2, Preferences.Instance.Level);
		Do("RetryLevel", "GameOverNow", "LevelDoneNow", "wait 6.5");
		Assert.True(Shown("LevelComplete"));
		Assert.False(Shown("LevelFailed"));
	}

	[Fact]
	public void InstructionAndPauseStopAndResumeTheGame()
	{
		Course(1);
		// Cleared so the interstitial asserted below can only come from PauseGame, not from
		// PlayNow, which also shows one.
		log.GetStringBuilder().Clear();
		Do("ShowInstruction");
		Assert.Equal("Putt the ball into the hole.", GameObject.Find("Instruction").GetComponent<Text>().text);
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
		Do("HideInstruction");
		Assert.False(Shown("Instruction"));
		Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
		Do("PauseGame");
		Assert.False(Shown("Direction"));
		Assert.Contains("adMob shows an interstitial", log.ToString());
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
		Do("ResumeGame");
		Assert.True(Shown("Direction"));
		Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
	}

	[Fact]
	public void RetryNextAndMenuLeaveTheHole()
	{
		var first = Course(1);
		Do("RetryLevel");
		// Uses the stub's ==, under which a destroyed script equals null, since the retry rebuilt
		// the scene.
		Assert.True(first == null);
		Assert.Equal("Grass", Engine.sceneName);
		Do("NextLevel");
		// PlayLevel 1 set curStage to 1, and NextLevel is expected to add one.
		Assert.Equal(2, PlayerPrefs.GetInt("curStage"));
		Assert.Equal("Grass", Engine.sceneName);
		Do("MainMenu");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Shown("adMob"));
	}

	[Fact]
	public void StageChecksShowTheirButtonsAndEveryFourthResultAsksForAnAd()
	{
		var course = Course(1);
		Do("checkStageNo");
		Assert.Equal(new[] { false, false, false, true }, new[] { course.nextBtn, course.nextStageBtn, course.GStatus, course.StageStatus }.Select(g => g.activeSelf));
		Do("checkStageYes");
		Assert.Equal(new[] { false, true, false }, new[] { course.nextBtn, course.nextStageBtn, course.StageStatus }.Select(g => g.activeSelf));
		Assert.Equal("Congratulations, stage Completed sucessfully !", course.GStatus.transform.GetChild(0).GetComponent<Text>().text);
		// Starting at 2, the first loss makes 3 with no ad and the second makes 4 with one.
		GameManager.Instance.Ads_Num = 2;
		Do("GameOverNow", "wait 2.5");
		Assert.DoesNotContain("uad shows an ad", log.ToString());
		Do("RetryLevel", "GameOverNow", "wait 2.5");
		Assert.Equal(4, GameManager.Instance.Ads_Num);
		Assert.Contains("uad shows an ad", log.ToString());
	}
}
