/*
 * Runs the in-game pause overlay. Each frame it mirrors the stored volume setting, shows the
 * elapsed time from the "mytime" preference, and turns a mouse-up over a collider seen by the HUD
 * camera into a button action. State is shared through PlayerPrefs, where "pausemenu" gates the
 * camera-cycle button on later frames, while Time.timeScale freezes and resumes play. Each of the
 * pause, menu, restart and resume buttons ends by requesting a type-7 ad from SDKManager.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour
{
	public GameObject batterylowIndicator;
	
	public Camera HudCamera;
	HudCameraScript hudScript;
	
	public GameObject pausebutton;
	public GameObject pausedialog;	
	public GameObject mainMenuButton;
	public GameObject restartButton;
	public GameObject resumeButton;
		
	RaycastHit hit;
	Ray myRay;
    public AudioClip adio;
    public GameObject settingzz;
	public TextMesh score;
    public TextMesh distance;
    public TextMesh speedometer;
	int flag;

    private void OnApplicationFocus(bool focusStatus)
    {
        // Regaining focus on Android shows an interstitial, so returning to the app triggers an
        // ad.
        if (focusStatus && Application.platform == RuntimePlatform.Android)
        {
            AdMediator.showInterstitial();
        }
    }
    private void Start()
    {
        PlayerPrefs.SetInt("gameshouldover", 0);
		
		pausebutton.SetActive(true); 
		pausedialog.SetActive (false);
		PlayerPrefs.SetInt("pausemenu",0);
    }
	
    void Update()
    {
        // Only 0 and 1 are mapped; any other stored value leaves the volume as it was.
        if (PlayerPrefs.GetInt("volume") == 0)
        {
            audio.volume = 0;
        }
        else if (PlayerPrefs.GetInt("volume") == 1)
        {
            audio.volume =1;
        }
		
        score.text = " " + PlayerPrefs.GetInt("mytime").ToString() + " 秒";
		
		myRay = HudCamera.ScreenPointToRay(Input.mousePosition);
		
		// The ray must hit a collider in the same frame the button is released, so a press with no
		// release does nothing.
		if (Physics.Raycast(myRay, out hit) && Input.GetMouseButtonUp(0))
		{
			buttonFunctions(hit);
		}
		
    }
	void buttonFunctions(RaycastHit mhit)
	{
        // The camera toggle works only while unpaused. "cam" steps 0, 1, 2 and back to 0, and a
        // value outside that range is left unchanged.
        if (PlayerPrefs.GetInt("pausemenu") == 0 )
        {

            if (mhit.collider.tag == "cam")
            {
                audio.PlayOneShot(adio);
                 Debug.Log("camera touched");                
                if (PlayerPrefs.GetInt("cam") == 0)
                {
                    PlayerPrefs.SetInt("cam", 1);
                }
                else if (PlayerPrefs.GetInt("cam") == 1)
                {
                    PlayerPrefs.SetInt("cam", 2);
                }
                else if (PlayerPrefs.GetInt("cam") == 2)
                {
                    PlayerPrefs.SetInt("cam", 0);
                }
            }
        }
		if (mhit.collider.name == "pause") 
		{
			PlayerPrefs.SetInt("pausemenu",1);
			PlayerPrefs.SetInt("pausemenu1",1);
			
			pausedialog.SetActive(true);
			audio.PlayOneShot(adio);
            if (Application.platform == RuntimePlatform.Android) 
            {
               AdMediator.showInterstitial();
            }
			
			// A zero time scale freezes time-based play while Update still runs, so the resume
			// button can still be clicked.
			Time.timeScale = 0;
            SDKManager.GetInstance().AdShowRequest_Unity(7,2001);
		}
		
		else if (mhit.collider.name == "menu-01")
		{
			PlayerPrefs.SetInt("Vehicle",1);
			
			PlayerPrefs.SetInt("pausemenu",0);
			PlayerPrefs.SetInt("pausemenu1",0);
			
			audio.PlayOneShot(adio);
			// Time scale is global and survives a scene load, so it is set back to 1 before
			// leaving, or the next scene would start frozen.
			Time.timeScale = 1;
			
			Application.LoadLevel("Main Menu");
			
			
            SDKManager.GetInstance().AdShowRequest_Unity(7,1001);
		}
		else  if (mhit.collider.name == "restart-01")
		{
			PlayerPrefs.SetInt("pausemenu",0);
			
			PlayerPrefs.SetInt("Vehicle",1);
			PlayerPrefs.SetInt("scenee",0);
			
			audio.PlayOneShot(adio);
			Time.timeScale = 1;
			
			Application.LoadLevel(Application.loadedLevel);
			
			
            SDKManager.GetInstance().AdShowRequest_Unity(7,1001);
		}
		
		else if (mhit.collider.name == "resume-01")
		{
			PlayerPrefs.SetInt("pausemenu",0);
			audio.PlayOneShot(adio);
			Time.timeScale = 1;
			
			pausedialog.SetActive (false);
			
            SDKManager.GetInstance().AdShowRequest_Unity(7,1001);
		}
	}
}
