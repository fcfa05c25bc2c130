/*
 * Runs the main menu: it shows the selected character preview, the sound and music toggles, the
 * store, and a loading bar while scene 1 loads. Stars, the selected character and the bought list
 * are kept in GM. The store copies the star count into currentGem when it opens and writes it back
 * after each purchase. The bought list is a semicolon-separated string of character indices,
 * parsed on every read. A rewarded-ad cooldown runs from a start time saved in GM:
 * CheckToShowViewAdButton either shows the ad button or sets updateText so Update refreshes the
 * countdown each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuController : MonoBehaviour {
	public static MainMenuController instance;
	public GameObject storePanel;
	public Text gemText;
	public Transform previewParent;
	public Button[] listBtnBuy;
	public Color[] listTextColorBtnBuy;
	public Sprite normalSprite;
	public Sprite selectedSprite;
	public Text gemSuccessText;
	public Color fadeInColor;
	public Button btnViewAds;
	public Text countDownText;
	public Image[] listShopImage;

	[Header("-------SETTING-------")]
	public Image banMusic;
	public Image banSound;
	int currentGem;
	bool updateText;

	[Header("------LOADING----")]
	public GameObject loadingPanel;
	public Slider slider;

	void Awake () {
		// The first controller to wake becomes the shared instance, and later ones leave it
		// unchanged.
		if (instance == null) {
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		ShowSelectedPlayer ();
		SoundManager.instance.Menu ();
		// A flag of 1 means enabled, so the ban image shows only while a channel is off.
		if (GM.instance.GetMusicEnable () == 1) {
			banMusic.gameObject.SetActive (false);
		} else {
			banMusic.gameObject.SetActive (true);
		}
		if (GM.instance.GetSoundEnable () == 1) {
			banSound.gameObject.SetActive (false);
		} else {
			banSound.gameObject.SetActive (true);
		}
	}

	private void Update() {
		if(updateText)
		{
			int time = GM.instance.GetStartTime();
			int curTime = getCurrentTime();

			int passedTime = curTime - time;

			// Once the wait is over, CheckToShowViewAdButton shows ViewAds and ends the countdown.
			if (passedTime > Config.TIME_TO_WATCH_AD) {
				CheckToShowViewAdButton ();
				return;
			}
			countDownText.text = FormatDuration(Config.TIME_TO_WATCH_AD - passedTime);
		}
	}

	public void PlayGame()
	{
		StartCoroutine(LoadAsync());
	}

	IEnumerator LoadAsync()
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(1);

		loadingPanel.SetActive(true);

		// Unity reports load progress only up to 0.9 until activation, so dividing by 0.9 fills
		// the bar; for example, 0.45 shows as 0.5.
		while(operation.isDone == false)
		{
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;

            yield return null;
		}
	}
	public void OpenStore()
	{

		storePanel.SetActive( true);
		currentGem = GM.instance.GetGem ();
		gemText.text = currentGem.ToString ();
		ShowBoughtPlayer ();
		CheckToShowViewAdButton();

		// Every shop image must carry an AnimationPreview component.
		for(int i = 0; i  < listShopImage.Length ; i++)
		{
			listShopImage[i].gameObject.GetComponent<AnimationPreview>().PlayAnim();
		}
	}
	public void CloseStore()
	{
		// The panel is not deactivated here; this only plays its FadeOut animation.
		storePanel.GetComponent<Animator> ().Play ("FadeOut");
	}


	void ShowSelectedPlayer()
	{
		int id = GM.instance.GetPlayerSelected ();

		// Child order under previewParent must match the character ids, because the selected id is
		// used directly as a child index.
		for(int i = 0; i < previewParent.transform.childCount ; i++)
		{
			previewParent.GetChild (i).gameObject.SetActive (false);
		}
		previewParent.GetChild (id).gameObject.SetActive (true);
		previewParent.GetChild (id).gameObject.GetComponent<AnimationPreview> ().PlayAnim();
	}


	void ShowBoughtPlayer()
	{
		for(int i = 0; i < listBtnBuy .Length ; i++)
		{
			// Every label starts as its price, so listBtnBuy and Config.listPrice must line up by
			// index.
			listBtnBuy [i].gameObject.transform.GetChild(0).gameObject.GetComponent<Text> ().text = Config.listPrice[i].ToString ();
		}

		int id = GM.instance.GetPlayerSelected ();

		string bought = GM.instance.GetBoughtPlayer();
		// For example, "0;2" relabels buttons 0 and 2 as Select. Any empty or non-numeric entry
		// makes int.Parse throw.
		string[] tempArr = bought.Split(';');

		for(int i = 0 ; i < tempArr.Length ; i++)
		{
			int boughtID = int.Parse (tempArr [i]);
			listBtnBuy[boughtID].transform.GetChild(0).gameObject.GetComponent<Text> ().text = "Select";
		}
		// After the bought labels, so the chosen one reads "Selected".
		SetSelected (id);

	}
		
	public void BuyItem(int index)
	{
		// Picking the character that is already selected does nothing.
		if (index == GM.instance.GetPlayerSelected ()) {
			return;
		}
		//neu da mua thi chon lua
		if (CheckBoughtItem (index)) {
			SetSelected (index);
			return;
		}

		// With too few stars nothing happens. A successful purchase marks the character as bought
		// but does not select it; for example, 500 stars and a price of 300 leaves 200.
		if (currentGem >= Config.listPrice [index]) {
			listBtnBuy [index].transform.GetChild(0).gameObject.GetComponent<Text> ().text = "Select";
			currentGem -= Config.listPrice [index];
			gemText.text = currentGem.ToString ();
			GM.instance.SetGem(currentGem);

			string temp = GM.instance.GetBoughtPlayer ();
			// Appends the index, so "0" becomes "0;3".
			temp = temp + ";" + index;
			GM.instance.SetPlayerBought (temp);
			print (GM.instance.GetBoughtPlayer());

			SoundManager.instance.BuyItem ();
		}
	}

	void SetSelected(int index)
	{
		// The old selection is read before the new one is saved, so its button goes back to the
		// normal sprite and colour.
		int oldSelected = GM.instance.GetPlayerSelected ();
		listBtnBuy [oldSelected].transform.GetChild(0).gameObject.GetComponent<Text> ().text = "Select";
		// Colour 0 is for normal buttons and colour 1 is for the selected one.
		listBtnBuy [oldSelected].transform.GetChild(0).gameObject.GetComponent<Shadow> ().effectColor = listTextColorBtnBuy [0];
		listBtnBuy [oldSelected].gameObject.GetComponent<Image> ().sprite = normalSprite;

		listBtnBuy [index].transform.GetChild(0).gameObject.GetComponent<Text> ().text = "Selected";
		listBtnBuy [index].transform.GetChild(0).gameObject.GetComponent<Shadow> ().effectColor = listTextColorBtnBuy [1];
		listBtnBuy [index].gameObject.GetComponent<Image> ().sprite = selectedSprite;

		GM.instance.SetPlayerSelected (index);

		ShowSelectedPlayer();
	}

	bool CheckBoughtItem(int index)
	{
		string bought = GM.instance.GetBoughtPlayer();
		string[] tempArr = bought.Split(';');

		for(int i = 0 ; i < tempArr.Length ; i++)
		{
			int boughtID = int.Parse (tempArr [i]);
			if (index == boughtID) {
				return true;
			}
		}
		return false;
	}

	public void ShowNotifi()
	{
		gemSuccessText.gameObject.SetActive (true);
		gemSuccessText.text = "You have been received " + Config.REWARD_VIDEO_GEM + " star";
		gemSuccessText.DOColor (fadeInColor, 0.5f).SetLoops (6, LoopType.Yoyo).OnComplete(()=>{
			gemSuccessText.gameObject.SetActive(false);
		});
		// This counts up to the stored total, so the reward must already be added to the saved
		// stars. The store's own count takes the new total too, so a purchase spends it.
		currentGem = GM.instance.GetGem ();
		// Counts up from the old total to the new one over one second.
		StartCoroutine (TweenTextValue (gemText, GM.instance.GetGem () - Config.REWARD_VIDEO_GEM, GM.instance.GetGem (), 1.0f));

		// Restarting the cooldown at now means CheckToShowViewAdButton starts the countdown, and
		// the button is then hidden explicitly.
		GM.instance.SetStartTime (getCurrentTime ());
		CheckToShowViewAdButton ();
		btnViewAds.gameObject.SetActive (false);
		countDownText.gameObject.SetActive (true);
	}

	void CheckToShowViewAdButton()
	{
		int time = GM.instance.GetStartTime ();
		int curTime = getCurrentTime ();

		int passedTime = curTime - time;
        // The test is strict, so at exactly TIME_TO_WATCH_AD the countdown still shows 00:00.
        if (passedTime > Config.TIME_TO_WATCH_AD) {
			btnViewAds.gameObject.SetActive (true);
			countDownText.gameObject.SetActive (false);
			updateText = false;
			return;
		}
		else
		{
			countDownText.gameObject.SetActive (true);
			int finalRemainTime = Config.TIME_TO_WATCH_AD - passedTime;
			countDownText.text = FormatDuration (finalRemainTime);
			print ("minus Time: " + finalRemainTime);
			updateText = true;
		}
		
	}


	IEnumerator TweenTextValue(Text txt, int fromNum, int toNum, float tweenTime = 3.0f)
    {
		float i = 0.0f;
		// With the 1.0 that ShowNotifi passes, rate is 1, so i reaches 1 after one second; Lerp
		// then returns toNum and the check below ends the loop.
		float rate = (1.0f / tweenTime);
		while (i < tweenTime)
		{
			i += Time.deltaTime * rate;
			float a = Mathf.Lerp(fromNum, toNum, i);
			// The format groups thousands, for example 1234 becomes "1,234".
			txt.text = a > 0 ? string.Format("{0:0,0}", a) : "0";

			if(a == toNum)
			{
				i = tweenTime;
			}
			yield return null;
		}
	}

	//Sound & Music
	public void EnableSound()
	{
		int value = GM.instance.GetSoundEnable ();
		if(value == 1)
		{
			banSound.gameObject.SetActive (true);
			value = 0;
		}
		else
		{
			banSound.gameObject.SetActive (false);
			value = 1;
		}
		GM.instance.SetSoundEnable (value);
	}
	public void EnableMusic()
	{
		int value = GM.instance.GetMusicEnable ();
		if(value == 1)
		{
			banMusic.gameObject.SetActive (true);
			value = 0;
			// Music also stops or starts playback at once, while the sound toggle only stores its
			// flag.
			SoundManager.instance.Stop ();
		}
		else
		{
			banMusic.gameObject.SetActive (false);
			value = 1;
			SoundManager.instance.Play ();
		}

		print ("set music: " + value);
		GM.instance.SetMusicEnable (value);
	}

	string FormatDuration(int second)
	{
		// For example, 125 gives "02:05". Minutes are not capped, so 3600 gives "60:00".
		int minute = second/60;
		int remainSecond = second%60;

		string strMinute = minute < 10 ? "0"+minute : minute.ToString ();
		string strRemainSecond = remainSecond < 10 ? "0"+remainSecond : remainSecond.ToString ();

		return strMinute + ":" + strRemainSecond;
	}
	int getCurrentTime()
	{
		System.DateTime now = System.DateTime.Now;
		// Whole days since 2000-01-01.
		int day = (now.Date - new System.DateTime (2000, 1, 1)).Days;
		int hour = now.Hour;
		int minute = now.Minute;
		int second = now.Second;

		// Seconds since 2000-01-01 local time, so the count goes on across midnight, e.g. 01:02:03
		// on day 9000 -> 777603723. It fits an int until 2068.
		int total = day * 86400 + hour * 3600 + minute * 60 + second;

		return total;
	}

}
