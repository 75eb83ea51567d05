using UnityEngine;

/// <summary>
/// On the course scene's Controller object: receives LevelManager's messages to hide or show the
/// aim direction and to restart, advance or leave the course.
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject Direction;

	void HideDir()
	{
		Direction.SetActive(false);
	}

	void ShowDir()
	{
		Direction.SetActive(true);
	}

	void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	void NextLevelGame()
	{
		PlayerPrefs.SetInt("curStage", PlayerPrefs.GetInt("curStage") + 1);
		Application.LoadLevel(Application.loadedLevel);
	}

	void MenuGame()
	{
		Application.LoadLevel(1);
	}
}
