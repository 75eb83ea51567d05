/*
 * Drives the stage, level and character pickers that come before play. On first run it seeds
 * PlayerPrefs defaults, then disables stage buttons past the unlocked count. Picking a stage saves
 * it as env and locks that stage's level buttons. Picking a level saves curStage and opens
 * character selection, and PlayNow then loads the scene named for env asynchronously. The next and
 * previous buttons move characterIndex and GameManager.Instance.CharacterNo together, and
 * LevelManager later reads that number to choose the model.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour
{

	public GameObject Load_Screen;
	/// <summary>
	/// When false, none of the lock checks disable any button.
	/// </summary>
	public bool Locked;




	AsyncOperation async;

	[Header("Level Buttons")]
 public List<Button> LevelButtons=new List<Button>();
  public List<Button> StageButtons=new List<Button>();


public Slider FillBar;

	public GameObject next;
	public GameObject prev;

	public GameObject CharacterSelection;
	public GameObject[] characters;

	GameObject ads;


public GameObject StageObj;
public GameObject LevelObj;
public GameObject SelCam;
public GameObject Cam2;

int characterIndex=0;

	void Start ()
	{

		Debug.Log("start........");

		// Starts at the first character, matching characterIndex 0.
		GameManager.Instance.CharacterNo=0;


		// GetInt returns 0 for a missing key, so defaults are written on the first run only.
		if(PlayerPrefs.GetInt("lock")==0)
		{
		  FirstTimePrefab();
		  PlayerPrefs.SetInt("lock",1);
		}
	
		SelectStages();

	}

	void Update ()
	{
		if (ads == null)
			ads = GameObject.Find ("adMob");
	}

	/// <summary>
	/// Stage index a is disabled when a is at or past lock_env; with the default lock_env of 1,
	/// only stage 0 stays open. This method only disables buttons and never re-enables them.
	/// </summary>
	void SelectStages()
	{
	    for (int a = 0; a <StageButtons.Count; a++)
			{
				   if(a>=PlayerPrefs.GetInt("lock_env") && Locked)
				     {
				      StageButtons[a].interactable=false;
				     }
			}
	}

	/// <summary>
	/// Saves the stage as env, which LevelStart and LevelManager read later, locks that stage's
	/// levels and switches to the level panel; values outside 1 to 5 skip the save and the lock but
	/// still switch panels.
	/// </summary>
	public void StagePlay(int stage)
	{
	  switch(stage)
	    {
	    	case 1:
	    	PlayerPrefs.SetInt("env",1);
	    	LevelStatusEnv1();
	    	break;

	    	case 2:
	    	PlayerPrefs.SetInt("env",2);
	    	LevelStatusEnv2();
	    	break;
	    	case 3:
	    	PlayerPrefs.SetInt("env",3);
	    	LevelStatusEnv3();
	    	break;
	    	case 4:
	    	PlayerPrefs.SetInt("env",4);
	    	LevelStatusEnv4();
	    	break;
	    	case 5:
	    	PlayerPrefs.SetInt("env",5);
	    	LevelStatusEnv5();
	    	break;

	    }


	   StageObj.SetActive(false);
	   LevelObj.SetActive(true);
	  

	}

	/// <summary>
	/// Disables each level button at or past level_env1 and hides its first child; with level_env1
	/// at 3, buttons 0 to 2 stay usable. The next four methods do the same with their own stage
	/// key.
	/// </summary>
	void LevelStatusEnv1()
	{
		   for (int a = 0; a < LevelButtons.Count; a++)
			{
				   if(a>=PlayerPrefs.GetInt("level_env1") && Locked)
				     {
				      LevelButtons[a].interactable=false;
				      LevelButtons[a].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				     }
			}
	}

		void LevelStatusEnv2()
	{
		   for (int a = 0; a < LevelButtons.Count; a++)
			{
				   if(a>=PlayerPrefs.GetInt("level_env2") && Locked)
				     {
				      LevelButtons[a].interactable=false;
				      LevelButtons[a].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				     }
			}
	}
		void LevelStatusEnv3()
	{
		   for (int a = 0; a < LevelButtons.Count; a++)
			{
				   if(a>=PlayerPrefs.GetInt("level_env3") && Locked)
				     {
				      LevelButtons[a].interactable=false;
				      LevelButtons[a].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				     }
			}
	}
		void LevelStatusEnv4()
	{
		   for (int a = 0; a < LevelButtons.Count; a++)
			{
				   if(a>=PlayerPrefs.GetInt("level_env4") && Locked)
				     {
				      LevelButtons[a].interactable=false;
				      LevelButtons[a].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				     }
			}
	}
		void LevelStatusEnv5()
	{
		   for (int a = 0; a < LevelButtons.Count; a++)
			{
				   if(a>=PlayerPrefs.GetInt("level_env5") && Locked)
				     {
				      LevelButtons[a].interactable=false;
				      LevelButtons[a].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				     }
			}
	}

	/// <summary>
	/// Sets CurrentLevel to 1 whatever the argument is, saves the argument as curStage, then opens
	/// character selection.
	/// </summary>
	public void PlayLevel (int level)
	{

		GameManager.Instance.CurrentLevel = 1;
		GameManager.Instance.SessionStatus = 1;

		PlayerPrefs.SetInt("curStage",level);

		CharacterSel();

	}

	/// <summary>
	/// Maps env 1 to 5 to a scene name; any other value keeps Grass.
	/// </summary>
	IEnumerator LevelStart ()
	{

		string levelOn="Grass";

		switch(PlayerPrefs.GetInt("env"))
		{
			case 1:
			levelOn="Grass";
			break;
			case 2:
			levelOn="Road";
			break;
			case 3:
			levelOn="Beach";
			break;
			case 4:
			levelOn="Snow";
			break;
			case 5:
			levelOn="CartoonEnv";
			break;
		}

		// The object tagged Enr is destroyed before the new scene starts loading.
		DestroyEnv();
		async = Application.LoadLevelAsync (levelOn);
		Load_Screen.SetActive (true);
		// Yielding the operation resumes the coroutine once loading finishes.
		yield return async;




	}

	/// <summary>
	/// Re-enables every level button and its first child, clearing the last stage's locks so the
	/// next StagePlay starts clean.
	/// </summary>
	void OnLevel()
	{
		for (int a = 0; a < LevelButtons.Count; a++)
			{
				      LevelButtons[a].interactable=true;
				      LevelButtons[a].gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
	}



	public void BackBtn()
	{
		
		OnLevel();
		StageObj.SetActive(true);
	    LevelObj.SetActive(false);
	    // Stage locks are applied again after the level locks are cleared.
	    SelectStages();
	}

	/// <summary>
	/// Needs an object tagged Enr; FindGameObjectWithTag returns null when there is none.
	/// </summary>
	void DestroyEnv()
	{
		Destroy(GameObject.FindGameObjectWithTag("Enr").gameObject);
	}

	public void BackBtnMenu()
	{
		Load_Screen.SetActive(true);
		DestroyEnv();
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Undoes CharacterSel and puts the index, CharacterNo and the next/prev buttons back to their
	/// state for character 0.
	/// </summary>
	public void BackBtnCharater()
	{
	LevelObj.SetActive(true);
	  CharacterSelection.SetActive(false);
	  
	    for(int i=0; i<characters.Length; i++)
		characters[i].SetActive(false);

		Cam2.SetActive(true);
		SelCam.SetActive(false);

		prev.SetActive(false);
		next.SetActive(true);
		characterIndex=0;
		GameManager.Instance.CharacterNo=0;
	}
	public void CharacterSel()
	{

	 // Cam2 is replaced by the object tagged CamRotate before it is turned off, so BackBtnCharater
	 // turns that same object back on.
	 Cam2 = GameObject.FindGameObjectWithTag("CamRotate");
	 Cam2.SetActive(false);
		SelCam.SetActive(true);
		LevelObj.SetActive(false);
	  CharacterSelection.SetActive(true);
	  
	

		characters[0].SetActive(true);


	}

	public void NextBtn()
	{
		Debug.Log("temp n : "+characterIndex);
		characters[characterIndex].SetActive(false);
		// characterIndex and CharacterNo move together, so CharacterNo always equals the index of the
		// shown character. The next button is hidden at the last index to stop characterIndex from
		// running past the end.
		characters[characterIndex+=1].SetActive(true);
		prev.SetActive(true);

	   GameManager.Instance.CharacterNo++;
		// With five characters, next is hidden once characterIndex reaches 4.
		if(characterIndex == characters.Length-1)
		next.SetActive(false);
	}

	public void PreBtn()
	{
		Debug.Log("temp ;p : "+characterIndex);
		characters[characterIndex].SetActive(false);
		// The prev button is hidden at index 0, which keeps characterIndex from going negative.
		characters[characterIndex-=1].SetActive(true);
		next.SetActive(true);

	   GameManager.Instance.CharacterNo--;
		if(characterIndex == 0)
		prev.SetActive(false);
	}

	/// <summary>
	/// If the ad object has been found, it is asked for an interstitial and to hide its banner
	/// before loading starts.
	/// </summary>
	public void PlayNow()
	{
		if(ads != null)
		{
		ads.SendMessage("ShowInterstitial");
		ads.SendMessage("HideBanner");
		}
		Load_Screen.SetActive(true);
		StartCoroutine(LevelStart());

	}

	public void GameQuit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Writes the starting progress: stage 1 selected, one stage open, one level open in each of
	/// the five stages, and values par1 to par100 in blocks of twenty, one block per stage.
	/// </summary>
	public void FirstTimePrefab()
	{
		PlayerPrefs.SetInt("env",1);
	    PlayerPrefs.SetInt("lock_env",1);

		PlayerPrefs.SetInt("level_env1",1);
		PlayerPrefs.SetInt("level_env2",1);
		PlayerPrefs.SetInt("level_env3",1);
		PlayerPrefs.SetInt("level_env4",1);
		PlayerPrefs.SetInt("level_env5",1);

PlayerPrefs.SetInt("par1",1);
PlayerPrefs.SetInt("par2",2);
PlayerPrefs.SetInt("par3",2);
PlayerPrefs.SetInt("par4",5);
PlayerPrefs.SetInt("par5",3);
PlayerPrefs.SetInt("par6",4);
PlayerPrefs.SetInt("par7",6);
PlayerPrefs.SetInt("par8",5);
PlayerPrefs.SetInt("par9",4);
PlayerPrefs.SetInt("par10",3);
PlayerPrefs.SetInt("par11",6);
PlayerPrefs.SetInt("par12",4);
PlayerPrefs.SetInt("par13",5);
PlayerPrefs.SetInt("par14",5);
PlayerPrefs.SetInt("par15",5);
PlayerPrefs.SetInt("par16",5);
PlayerPrefs.SetInt("par17",5);
PlayerPrefs.SetInt("par18",2);
PlayerPrefs.SetInt("par19",2);
PlayerPrefs.SetInt("par20",3);


// env2

PlayerPrefs.SetInt("par21",1);
PlayerPrefs.SetInt("par22",2);
PlayerPrefs.SetInt("par23",4);
PlayerPrefs.SetInt("par24",2);
PlayerPrefs.SetInt("par25",4);
PlayerPrefs.SetInt("par26",5);
PlayerPrefs.SetInt("par27",5);
PlayerPrefs.SetInt("par28",2);
PlayerPrefs.SetInt("par29",2);
PlayerPrefs.SetInt("par30",4);
PlayerPrefs.SetInt("par31",3);
PlayerPrefs.SetInt("par32",4);
PlayerPrefs.SetInt("par33",5);
PlayerPrefs.SetInt("par34",3);
PlayerPrefs.SetInt("par35",3);
PlayerPrefs.SetInt("par36",3);
PlayerPrefs.SetInt("par37",4);
PlayerPrefs.SetInt("par38",5);
PlayerPrefs.SetInt("par39",3);
PlayerPrefs.SetInt("par40",4);


// env3
PlayerPrefs.SetInt("par41",1);
PlayerPrefs.SetInt("par42",1);
PlayerPrefs.SetInt("par43",2);
PlayerPrefs.SetInt("par44",4);
PlayerPrefs.SetInt("par45",2);
PlayerPrefs.SetInt("par46",3);
PlayerPrefs.SetInt("par47",2);
PlayerPrefs.SetInt("par48",3);
PlayerPrefs.SetInt("par49",4);
PlayerPrefs.SetInt("par50",4);
PlayerPrefs.SetInt("par51",4);
PlayerPrefs.SetInt("par52",4);
PlayerPrefs.SetInt("par53",4);
PlayerPrefs.SetInt("par54",1);
PlayerPrefs.SetInt("par55",4);
PlayerPrefs.SetInt("par56",4);
PlayerPrefs.SetInt("par57",5);
PlayerPrefs.SetInt("par58",4);
PlayerPrefs.SetInt("par59",5);
PlayerPrefs.SetInt("par60",4);

// env4

PlayerPrefs.SetInt("par61",2);
PlayerPrefs.SetInt("par62",3);
PlayerPrefs.SetInt("par63",5);
PlayerPrefs.SetInt("par64",6);
PlayerPrefs.SetInt("par65",2);
PlayerPrefs.SetInt("par66",4);
PlayerPrefs.SetInt("par67",4);
PlayerPrefs.SetInt("par68",5);
PlayerPrefs.SetInt("par69",4);
PlayerPrefs.SetInt("par70",6);
PlayerPrefs.SetInt("par71",7);
PlayerPrefs.SetInt("par72",4);
PlayerPrefs.SetInt("par73",5);
PlayerPrefs.SetInt("par74",1);
PlayerPrefs.SetInt("par75",9);
PlayerPrefs.SetInt("par76",7);
PlayerPrefs.SetInt("par77",3);
PlayerPrefs.SetInt("par78",5);
PlayerPrefs.SetInt("par79",3);
PlayerPrefs.SetInt("par80",8);


// env5
PlayerPrefs.SetInt("par81",3);
PlayerPrefs.SetInt("par82",1);
PlayerPrefs.SetInt("par83",2);
PlayerPrefs.SetInt("par84",1);
PlayerPrefs.SetInt("par85",1);
PlayerPrefs.SetInt("par86",2);
PlayerPrefs.SetInt("par87",1);
PlayerPrefs.SetInt("par88",1);
PlayerPrefs.SetInt("par89",2);
PlayerPrefs.SetInt("par90",2);
PlayerPrefs.SetInt("par91",1);
PlayerPrefs.SetInt("par92",3);
PlayerPrefs.SetInt("par93",3);
PlayerPrefs.SetInt("par94",2);
PlayerPrefs.SetInt("par95",1);
PlayerPrefs.SetInt("par96",2);
PlayerPrefs.SetInt("par97",2);
PlayerPrefs.SetInt("par98",2);
PlayerPrefs.SetInt("par99",2);
PlayerPrefs.SetInt("par100",2);








	}






}
