/*
 * Runs the main menu: at startup it sets up ads and, through a PlayerPrefs flag flipped between 0
 * and 1, alternates between a Unity ad and an AdMob interstitial on each visit. Each frame it
 * raycasts from the mouse through the main camera and passes any collider hit on left-button
 * release to buttonFunctions. Escape calls Application.Quit and alternates Chartboost and AdMob
 * interstitials with a second flag. iTween slides the exit dialog between two heights.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
public class mainmenu : MonoBehaviour {
	public AudioClip adio;
	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject feedbackButton;
	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;
	public GameObject exitbutton;
	
	private RaycastHit hit;
	private Ray myRay;
	void Awake(){
		AdsTest.InitializAds();
	}
	// Use this for initialization
	void Start () {
		 Advertisement.Initialize(AdsTest.UnityAdsId, false);
		AdsTest._LoadChartboostGameOver();
		// The flag reads 0 when unset, so the first visit shows the Unity ad and the next shows
		// AdMob.
		if(PlayerPrefs.GetInt("LevelFlagsss")==0)
		{
			
			StartCoroutine(ShowUnityAdWhenReady());
			PlayerPrefs.SetInt("LevelFlagsss",1);
		}
		else{
			AdsTest._ShowAdmobIntertitial();
			PlayerPrefs.SetInt("LevelFlagsss",0);
		}
		if(Application.platform==RuntimePlatform.Android){
			Screen.sleepTimeout=SleepTimeout.NeverSleep;
		}
	}
	
	void Update () {
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		// A click only counts if the button is released while the pointer is over some collider.
		if (Physics.Raycast (myRay, out hit) && Input.GetMouseButtonUp (0)) {
			buttonFunctions (hit);
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
			if(PlayerPrefs.GetInt("LevelFlags")==0)
			{
				AdsTest._ShowChartboostIntertitial();
				PlayerPrefs.SetInt("LevelFlags",1);
			}
			else{
				AdsTest._ShowAdmobIntertitial();
				PlayerPrefs.SetInt("LevelFlags",0);
			}
		}
		
	}
	void buttonFunctions(RaycastHit mhit){
		
		if(mhit.collider.gameObject == playButton.gameObject){
			
			audio.PlayOneShot(adio);
			
			Application.LoadLevel("GunSelection");
		}
		if(mhit.collider.gameObject == exitbutton.gameObject){
			// This moves the dialog to y -10.3 over one second, and the No button moves it back to
			// y -1.867946.
			iTween.MoveTo(exitDialog,iTween.Hash("y",-10.3f,"easeType",iTween.EaseType.easeOutBack,"loopType",iTween.LoopType.none,"time",1f));
		}
		if(mhit.collider.gameObject == moreappsButton.gameObject){
			
			audio.PlayOneShot(adio);
			
			AdsTest.MoreApps();
		}
		if(mhit.collider.gameObject == exitDialogYesButton.gameObject){
			
			audio.PlayOneShot(adio);
			
			if(Application.platform == RuntimePlatform.Android)
			{
				Application.Quit();
				
			}
			else{
				Application.Quit();
			}
		}
		if(mhit.collider.gameObject == exitDialogNoButton.gameObject){
			
			audio.PlayOneShot(adio);
			
			iTween.MoveTo(exitDialog,iTween.Hash("y",-1.867946f,"easeType",iTween.EaseType.easeInBack,"loopType",iTween.LoopType.none,"time",1f));
		}
		
	}
	
	IEnumerator ShowUnityAdWhenReady() {
		// This polls once per frame with no timeout until an ad is ready.
		while (!Advertisement.IsReady()){
			yield return null;
		}
		Advertisement.Show();
	}
}
