/*
 * Runs one level of play: it shows the chosen character, enables the level entry for
 * GameManager.Instance.CurrentLevel, puts PlayerMain at that level's spawn point and, for timed
 * levels, counts down once a second. Both win and loss go through OnLevelCheck, which plays a
 * sound and starts OnLevelStatus. After two seconds OnLevelStatus either shows the failed dialog
 * or records progress and runs the WaitWon celebration. The outcome is shared through
 * GameManager.Instance.GameStatus, where "Loose" marks a loss, and through the Objectives counter
 * that LevelDoneNow lowers. Pause, resume, retry and navigation go to the Controller object by
 * SendMessage.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Settings for one level; LevelManager reads entry Current-1, so level 1 is element 0.
/// </summary>
[System.Serializable]
public class Level_Data
{
  public GameObject LevelObject;
  public Transform SpawnPoint;
  /// <summary>
  /// Copied to LevelManager.Objectives, and the level counts as won once that copy drops to zero or
  /// below.
  /// </summary>
  public int Objective;
  [Tooltip("Level Time will not be considered if this field is unchecked.")]
  public bool isTimeBased;
  /// <summary>
  /// Starting countdown in seconds, shown as mm:ss.
  /// </summary>
  public float LevelTime;
  [Multiline]
  public string Instruction;
}
[System.Serializable]
public class Game_Dialogues
{
  public GameObject LevelComplete;
  public GameObject FinalComplete;
  public GameObject LevelFailed;
  public GameObject GameExit;
  public GameObject Instruction_Panel;
  public GameObject LoadingScreen;
  public GameObject Timer;
  public Text Timer_txt;
  public Text InstructionText;
}
[System.Serializable]
public class SFX_Objects
{
  public GameObject Background_SFX;
  public AudioSource FXAudioSource;
  public AudioClip LevelCompleteSFX;
  public AudioClip LevelFailedSFX;
  /// <summary>
  /// Enabled as an object rather than played as a clip, while 15 or fewer seconds remain.
  /// </summary>
  public GameObject CoundDownSFX;
}

public class LevelManager : MonoBehaviour
{

    [Header("Main Player",order=1)]
    public GameObject PlayerMain;

        [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    [Header("Game Levels")]
    public Level_Data[] Levels;

    [Header("Debug Values")]
    [Range(1,6)]
    public int StartLevel=1;

    /// <summary>
    /// 1-based level number; every Levels lookup uses Current-1, so it must lie between 1 and
    /// Levels.Length.
    /// </summary>
    private int Current;
    private bool isTimerEnabled;
    /// <summary>
    /// Seconds left, copied from the level data and lowered by GameTimer.
    /// </summary>
    public float LevelTime;
    /// <summary>
    /// Goals still to reach; LevelDoneNow subtracts one per call.
    /// </summary>
    public int Objectives;

    /// <summary>
    /// Indexed directly by CharacterNo 1 to 5, so choosing character 5 needs at least six entries.
    /// </summary>
    public GameObject[] PlayersObj;
    public GameObject GentralPlayer;
    public GameObject wonCam;
    public GameObject RotatrAroundObj;
    /// <summary>
    /// Looked up by name in Update until found, so they can appear any time after the scene loads.
    /// </summary>
    GameObject ads;
    GameObject uad;



    /// <summary>
    /// Set by FinalComp; makes WaitWon show FinalComplete instead of LevelComplete.
    /// </summary>
    bool FinalLevel;
    public GameObject Controller;

    public GameObject nextStageBtn;
    public GameObject nextBtn;
    public GameObject StageStatus;
    public GameObject GStatus;
    public GameObject[] wonSprite;
    /// <summary>
    /// Set by WONMSG, which has to run before WaitWon plays it.
    /// </summary>
    string animName;

    void Awake()
    {
        SelectedPlayer();
    }
    /// <summary>
    /// Values 1 to 5 pick the same index in PlayersObj, and anything else, including 0, falls back
    /// to index 0; CharacterNo 3 activates PlayersObj[3].
    /// </summary>
    void SelectedPlayer() // call to select character
    {
        Debug.Log("ggg : "+GameManager.Instance.CharacterNo);
        if(GameManager.Instance.CharacterNo == 1)
            GentralPlayer = PlayersObj[1];
        else if(GameManager.Instance.CharacterNo == 2)
            GentralPlayer = PlayersObj[2];
        else if(GameManager.Instance.CharacterNo == 3)
            GentralPlayer = PlayersObj[3];
        else if(GameManager.Instance.CharacterNo == 4)
            GentralPlayer = PlayersObj[4];
        else if(GameManager.Instance.CharacterNo == 5)
            GentralPlayer = PlayersObj[5];
        else
            GentralPlayer = PlayersObj[0];

        GentralPlayer.SetActive(true);
    }
    void Start()
    {
     AudioListener.pause=false;

     // Clearing the status first keeps a "Loose" left from an earlier play from blocking the timer
     // or ending this level.
     GameManager.Instance.GameStatus=null;
     Current=GameManager.Instance.CurrentLevel;

     if(Levels[Current-1].isTimeBased)
    {
      isTimerEnabled=true;
      Game_Elements.Timer.SetActive(true);
    }
    else
    {
     isTimerEnabled=false;
     Game_Elements.Timer.SetActive(false);

    }

 ActivateLevel();
 SpawnPlayer();

 // The first tick runs at once, then every second; Invoke runs on scaled time, so the countdown
 // halts while timeScale is 0.
 if(isTimerEnabled)
 InvokeRepeating("GameTimer",0,1);

 // Restores normal speed, since pause and the end dialogs leave timeScale at 0.
 Time.timeScale=1;

    }
        void Update()
    {
        if(ads == null)
        ads = GameObject.Find("adMob");

        if(uad == null)
        uad = GameObject.Find("uad");
    }
    
     void SpawnPlayer()
    {
     PlayerMain.transform.position=Levels[Current-1].SpawnPoint.position;
     PlayerMain.transform.rotation=Levels[Current-1].SpawnPoint.rotation;

    }

    void ActivateLevel()
    {
     Debug.Log(Current);
     Levels[Current-1].LevelObject.SetActive(true);
     Objectives=Levels[Current-1].Objective;
     LevelTime=Levels[Current-1].LevelTime;
     

    }

     /// <summary>
     /// Freezes time and audio while the panel is up; HideInstruction undoes both.
     /// </summary>
     public void ShowInstruction()
    {
        AudioListener.pause=true;
        Game_Elements.InstructionText.text=Levels[Current-1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);
        Time.timeScale=0;
    }

    public void HideInstruction()
    {
     AudioListener.pause=false;
     Time.timeScale=1;
     Game_Elements.Instruction_Panel.SetActive(false);
    }

    /// <summary>
    /// Counts down only while no loss is set and goals remain, so a won level's clock stops.
    /// Example: LevelTime 75 gives minutes 1 and seconds 15, shown as 01:15.
    /// </summary>
    void GameTimer()
    {

      if(LevelTime>=0 && GameManager.Instance.GameStatus!="Loose" && Objectives >0)
      LevelTime-=1;

      int minutes = (int)LevelTime / 60;
     int seconds = (int)LevelTime % 60;

      Game_Elements.Timer_txt.text= string.Format("{0:00}:{1:00}", minutes, seconds);

 // From 15 down to 1 the text turns red; the tick that lands on exactly 0 with goals left records
 // the loss.
 if(LevelTime <= 15 && LevelTime > 0)
 {
   Game_Elements.Timer_txt.color=Color.red;
   SFX_Elements.CoundDownSFX.SetActive(true);
 }
 else if(LevelTime == 0 && GameManager.Instance.GameStatus!="Loose" && Objectives >0)
 {
     GameManager.Instance.GameStatus="Loose";
     SFX_Elements.CoundDownSFX.SetActive(false);
    OnLevelCheck();
 }

    }
    /// <summary>
    /// The win test comes first, so zero goals wins even if a loss was set in the same frame; with
    /// goals left and no loss, nothing happens.
    /// </summary>
    public void OnLevelCheck()
    {

     if(Objectives <= 0)
     {
    
      SFX_Elements.Background_SFX.SetActive(false);
      SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
      StartCoroutine(OnLevelStatus());
     }
    else if(GameManager.Instance.GameStatus=="Loose")
       {
       
        SFX_Elements.Background_SFX.SetActive(false);
        SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
        StartCoroutine(OnLevelStatus());
      
       }

    }

       /// <summary>
       /// Waits two seconds of scaled time, then CancelInvoke stops GameTimer.
       /// </summary>
       IEnumerator OnLevelStatus()
       {
           yield return new WaitForSeconds(2);

            CancelInvoke();

         SFX_Elements.CoundDownSFX.SetActive(false);


           // A loss needs goals left; if the goals reached zero, the win branch runs even when
           // GameStatus is "Loose".
           if(GameManager.Instance.GameStatus=="Loose" && Objectives > 0)
              {
          
                    Controller.SendMessage("HideDir");
                   
                      Game_Elements.LevelFailed.SetActive(true);
                       ShowAds(3);
                       Time.timeScale=0;
              
              }
              else
              {
                // win
                 UpdateLevel();
                 StartCoroutine(WaitWon());

              }

       }

       /// <summary>
       /// Puts the chosen character at a fixed spot and angle, higher up when env is 5, switches to
       /// the win camera and the object WONMSG picked, then after four seconds shows the final or
       /// normal dialog and freezes time.
       /// </summary>
       IEnumerator WaitWon()
       {
           Controller.SendMessage("HideDir");
           GentralPlayer.SetActive(true);
           // Needs an active object tagged Stick; FindGameObjectWithTag returns null when there is
           // none.
           GameObject.FindGameObjectWithTag("Stick").SetActive(false);
           
           if(PlayerPrefs.GetInt("env")==5)
           GentralPlayer.transform.position = new Vector3(0f, 4.8f, -2.5f);
           else
           GentralPlayer.transform.position = new Vector3(0.006f, 1.88f, -1.95f);

           GentralPlayer.transform.rotation = Quaternion.Euler(0,175.220f,0);

           wonCam.SetActive(true);

           RotatrAroundObj.SetActive(true);

           GentralPlayer.GetComponent<Animator>().Play(animName);
           GentralPlayer.GetComponent<Animator>().speed=1;
           
           yield return new WaitForSeconds(4f);
             Controller.SendMessage("HideDir");

         if(FinalLevel)
         {
              Game_Elements.FinalComplete.SetActive(true);
              
         }
         else
         {
            Game_Elements.LevelComplete.SetActive(true);
             
         }
         ShowAds(3);
         Time.timeScale=0; 
           
       }



 /// <summary>
 /// Unlocks the next level only when the one just won is the furthest reached and more levels
 /// exist; with six levels, winning level 3 while Level is 3 sets it to 4, and replaying level 2
 /// changes nothing.
 /// </summary>
 void UpdateLevel()
 {

      if(Current == Preferences.Instance.Level && (Current < Levels.Length))
        Preferences.Instance.Level++;
    

}


    void ShowAds(int sequence)
    {
       

         // Each call counts, and every fourth call (Ads_Num 4, 8, 12) asks uad for an ad once
         // Update has found it.
         GameManager.Instance.Ads_Num++;

        if(GameManager.Instance.Ads_Num%4 == 0)
      {
         Debug.Log("hellooo  ");
      }

        if(GameManager.Instance.Ads_Num%4 == 0 && uad!=null)
        {
           uad.SendMessage("ShowAd");
        }
        
    

    }

    /// <summary>
    /// These handlers pass the work to Controller by SendMessage, which needs a component there
    /// with a matching method name.
    /// </summary>
    public void PauseGame()
    {
     Controller.SendMessage("HideDir");
     if(ads != null)
     ads.SendMessage("ShowInterstitial");
     Time.timeScale=0;
     AudioListener.pause=true;
    }
    public void ResumeGame()
    {
     Time.timeScale=1;
     AudioListener.pause=false;
     Controller.SendMessage("ShowDir");
    }
    public void RetryLevel()
    {
     Game_Elements.LoadingScreen.SetActive(true);
     Controller.SendMessage("RestartGame");
    }
    public void NextLevel()
    {
     Game_Elements.LoadingScreen.SetActive(true);
     Controller.SendMessage("NextLevelGame");
    }

    public void NextStage()
    {
     Application.LoadLevel(1);
    }
    public void MainMenu()
    {
     Game_Elements.LoadingScreen.SetActive(true);
     // Removes the ad object found in Update before Controller leaves for the menu.
     Destroy(ads);
     Controller.SendMessage("MenuGame");
    }
    public void GameOverNow()
    {
     GameManager.Instance.GameStatus="Loose";
     OnLevelCheck();
    }

    /// <summary>
    /// Each call removes one goal; with Objective 3, the third call wins.
    /// </summary>
    public void LevelDoneNow()
    {
     Objectives -= 1;
     OnLevelCheck();
    }
    /// <summary>
    /// Sets the flag before counting the goal, so WaitWon already sees it.
    /// </summary>
    public void FinalComp()
    {
   FinalLevel = true;
   LevelDoneNow();   
    }
    public void checkStageNo()
    {
        nextBtn.SetActive(false);
        nextStageBtn.SetActive(false);

        GStatus.SetActive(false);
      StageStatus.SetActive(true);

    }

    public void checkStageYes()
    {
        GStatus.transform.GetChild(0).GetComponent<Text>().text = "Congratulations, stage Completed sucessfully !";
           nextStageBtn.SetActive(true);

      StageStatus.SetActive(false);
        nextBtn.SetActive(false);
    }
    /// <summary>
    /// 0 and 1 give IdleCheer, 2 gives IdleCheer2, 3 gives IdleSad and anything else gives
    /// IdleSad2; num also indexes wonSprite, so it must be within that array.
    /// </summary>
    public void WONMSG(int num)
    {
 
        if(num == 0 || num == 1)
       animName = "IdleCheer";
       else if(num == 2)
       animName = "IdleCheer2";
       else if(num == 3)
       animName = "IdleSad";
       else 
       animName = "IdleSad2";
       
        RotatrAroundObj=wonSprite[num];

    }

   

}
