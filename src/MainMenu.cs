/*
 * Main menu handlers: resets time and audio, loads scene index 2 to play, quits, opens store
 * pages, saves a rate flag, and removes the ad object after a purchase or restore. On Android,
 * holding Escape shows the exit dialog.
 */
using UnityEngine;



public class MainMenu : MonoBehaviour
{

	[Header("UI Panels")]
	public GameObject RateUs;
	public GameObject ExitDialog;

	public GameObject LoadingObj;
	public VirtualItem RemoveAdsItem;
	GameObject ads;

	void Start ()
	{

		Application.targetFrameRate = 60;
		Time.timeScale=1;
		AudioListener.pause=false;

	}
	void Update ()
	{

		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			ExitDialog.SetActive(true);

		}




		if (ads == null)
			ads = GameObject.Find ("adMob");
	}


public void PlayBtn()
{
 LoadingObj.SetActive(true);
	Application.LoadLevel(2);
}

public void Exit()
{
	  Application.Quit();

}

public void MoreFunBtn()
{
  Application.OpenURL("https://play.google.com/store/search?q=Draredor");
}

public void RateUsBtn()
{
	Application.OpenURL("market://details?id=draredor.professional.mini.golf.game");
	Preferences.Instance.isRate=1;

}
public void RateLater()
{
     Preferences.Instance.isRate=0;

}

   public void RemoveAdsUp()
    {
      // The ad object is destroyed only when the store call reports success.
      if(Store.Buy(RemoveAdsItem.ItemKey))
        Destroy(ads);
    }

    public void RestorePurchases()
    {
      if(Store.Restore(RemoveAdsItem.ItemKey))
        Destroy(ads);
    }



}
