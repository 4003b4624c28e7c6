/*
 * Drives the vehicle selection screen. selectedVehicle indexes the List of displayed vehicles, the
 * left and right buttons move it, and each frame the arrows and the lock overlay are refreshed
 * from it. Ownership lives in the PlayerPrefs flags "Vehicle1" to "Vehicle4" and coins in
 * "TotalEarning"; choosing a locked vehicle slides in an unlock or not-enough-cash dialog with
 * iTween. While a dialog is up, "check" is 1, HUD clicks are ignored, and dialog buttons are read
 * through the main camera. Selecting an unlocked vehicle stores its 1-based number in "Vehicle"
 * and loads the next scene after a short delay.
 */
using UnityEngine;
using System.Collections;

public class VehicleSelection : MonoBehaviour
{
    public AudioClip adio;
    public AudioClip selectbuttonaudio;
    public AudioClip audiounlockbuttonyes;


    public Camera HudCamera;

    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject backButton;
    public GameObject selectButton;
    public GameObject totalEarningTxt;
    public GameObject FreeCoin;

    public GameObject lockedImage;
    public GameObject cashDialog;
    public GameObject cashDialogButton;

    public GameObject unlockDialog;
    public GameObject unlockDialogYesButton;
    public GameObject unlockDialogNoButton;

    /// <summary>
    /// Recomputed every frame by setLocks; true while the shown vehicle is not yet owned.
    /// </summary>
    private bool isLocked;


    public GameObject[] List;
    public int selectedVehicle;

    /// <summary>
    /// Prices for list indices 1, 2 and 3; a purchase needs strictly more coins than the price.
    /// </summary>
    public int Vehicle2Price = 1500;
    public int Vehicle3Price = 2000;
    public int Vehicle4Price = 2500;

    void Start()
    {
         // Clears the dialog gate, which is stored in PlayerPrefs and so persists, so HUD clicks
         // work at once.
         PlayerPrefs.SetInt("check", 0);
        
        isLocked = false;
        totalEarningTxt.transform.GetComponent<TextMesh>().text = "   " + PlayerPrefs.GetInt("TotalEarning") + "";
		
		// The first vehicle is marked owned on every visit.
		PlayerPrefs.SetInt("Vehicle1",1);
    }


    RaycastHit hit;
    Ray myRay;
    RaycastHit hit2;
    Ray myRay2;

    void Update()
    {
        
        if (PlayerPrefs.GetInt("volume") == 0)
        {
            audio.volume = 0;
        }
        else if (PlayerPrefs.GetInt("volume") == 1)
        {
            audio.volume = 1;
        }

        // HUD buttons are ignored while a dialog is open, but the dialog buttons below are checked
        // through the main camera on every frame.
        if (PlayerPrefs.GetInt("check") == 0)
        {
        myRay = HudCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(myRay, out hit) && Input.GetMouseButtonUp(0))
        {
            buttonFunctions(hit);
        }
        }


        myRay2 = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(myRay2, out hit2) && Input.GetMouseButtonUp(0))
        {
            hit2Functions(hit2);
        }

        PlayerPrefs.SetInt("limit",selectedVehicle);
        Debug.Log(selectedVehicle);
        // Arrows and locks are refreshed every frame, so they follow selectedVehicle however it
        // changed.
        setLeftRightButtons(selectedVehicle, 0, List.Length - 1);
        setLocks();
        totalEarningTxt.transform.GetComponent<TextMesh>().text = "   " + PlayerPrefs.GetInt("TotalEarning") + "";

    }

    void buttonFunctions(RaycastHit mhit)
    {

        // Marks a pending free-coin reward, then requests a reward video with ID 3001; the coins
        // are added in SDKManager.onAdClick.
        if (mhit.collider.gameObject == FreeCoin.gameObject)
        {
            PlayerPrefs.SetInt("freecoin", 1);
            SDKManager.GetInstance().AdShowRequest_Unity(5, 3001);
        }
        if (mhit.collider.gameObject == backButton.gameObject)
        {
            audio.PlayOneShot(adio);
            Application.LoadLevel("Main Menu");
            SDKManager.GetInstance().AdShowRequest_Unity(7, 1001);
        }

        if (mhit.collider.gameObject == selectButton.gameObject)
        {
            // Setting check to 1 blocks further HUD clicks until a dialog button clears it. On the
            // unlocked path it stays 1 while the scene loads.
            PlayerPrefs.SetInt("check", 1);
            if (isLocked)
            {
                showDialogs();
            }
            else
            {
                // Stored 1-based: list index 2 is saved as 3.
                PlayerPrefs.SetInt("Vehicle", selectedVehicle + 1);
                audio.PlayOneShot(selectbuttonaudio);
                StartCoroutine("loadAfterSelectSound");
            }
            SDKManager.GetInstance().AdShowRequest_Unity(7, 1001);
        }
        if (mhit.collider.gameObject == leftButton.gameObject)
        {
            audio.PlayOneShot(adio);
            selectedVehicle--;
            // All vehicles are hidden before one is shown, so only the selected one stays visible.
            setAllGameObjectFalse(List);
            setGameObjectActive(List, selectedVehicle);
        }
        if (mhit.collider.gameObject == rightButton.gameObject)
        {
            audio.PlayOneShot(adio);
            selectedVehicle++;
            setAllGameObjectFalse(List);
            setGameObjectActive(List, selectedVehicle);
        }
        if (mhit.collider.name == "shop-01")
        {
            audio.PlayOneShot(adio);

        }
        
    }

    void hit2Functions(RaycastHit mhit)
    {
        if (mhit.collider.gameObject == cashDialogButton.gameObject)
        {
            PlayerPrefs.SetInt("check", 0);
            // Sliding to y -12 moves the dialog off screen; showDialogs slides it in to y -1.
            iTween.MoveTo(cashDialog, iTween.Hash("y", -12f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
        }
        if (mhit.collider.gameObject == unlockDialogYesButton.gameObject)
        {
             PlayerPrefs.SetInt("check", 0);
            audio.PlayOneShot(audiounlockbuttonyes); 
          
            // unlockFunction checks the balance again, so a click here never takes more coins than
            // are stored.
            unlockFunction();
            totalEarningTxt.transform.GetComponent<TextMesh>().text = " " + PlayerPrefs.GetInt("TotalEarning") + " $";
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -12f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));

        }
        if (mhit.collider.gameObject == unlockDialogNoButton.gameObject)
        {
             PlayerPrefs.SetInt("check", 0);
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -12f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f)); 
        }
    }

    void setLeftRightButtons(int number, int min, int max)
    {
        // At the first index the left arrow hides, and at the last the right one hides; in between
        // both show.
        if (number != min && number != max)
        {

            rightButton.SetActive(true);
            leftButton.SetActive(true);

        }
        if (number == min)
        {

            leftButton.SetActive(false);
            rightButton.SetActive(true);

        }
        if (number == max)
        {

            rightButton.SetActive(false);
            leftButton.SetActive(true);


        }


    }
    public void fun_right_button()
    {
        selectedVehicle++;
        setAllGameObjectFalse(List);
        setGameObjectActive(List, selectedVehicle);

        // Unlike the HUD path, these public versions refresh arrows and locks immediately instead
        // of waiting for Update.
        setLeftRightButtons(selectedVehicle, 0, List.Length - 1);
        setLocks();

    }
    public void fun_left_button()
    {
        selectedVehicle--;
        setAllGameObjectFalse(List);
        setGameObjectActive(List, selectedVehicle);

        setLeftRightButtons(selectedVehicle, 0, List.Length - 1);
        setLocks();
    }

    void showDialogs()
    {
        // Chooses the unlock dialog only for an unowned vehicle whose price is strictly exceeded.
        // For index 1, 1500 coins brings up the cash dialog, while 1501 brings up the unlock
        // dialog.
        if (selectedVehicle == 1 && PlayerPrefs.GetInt("TotalEarning") > Vehicle2Price && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -1f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f));
        }
        else if (selectedVehicle == 2 && PlayerPrefs.GetInt("TotalEarning") > Vehicle3Price && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -1f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f));
        }
        else if (selectedVehicle == 3 && PlayerPrefs.GetInt("TotalEarning") > Vehicle4Price && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            iTween.MoveTo(unlockDialog, iTween.Hash("y", -1f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f));
        }
        else
        {

            iTween.MoveTo(cashDialog, iTween.Hash("y", -1f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1f));
        }
    }

    void unlockFunction()
    {
        // Deducts the price and marks ownership; for index 3 with 2600 coins, "Vehicle4" becomes 1
        // and 100 coins remain.
        if (selectedVehicle == 1 && PlayerPrefs.GetInt("TotalEarning") > Vehicle2Price)
        {
            PlayerPrefs.SetInt("Vehicle2", 1);
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle2Price);
            isLocked = true;
        }
        if (selectedVehicle == 2 && PlayerPrefs.GetInt("TotalEarning") > Vehicle3Price)
        {
            PlayerPrefs.SetInt("Vehicle3", 1);
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle3Price);
            isLocked = true;
        }
        if (selectedVehicle == 3 && PlayerPrefs.GetInt("TotalEarning") > Vehicle4Price)
        {
            PlayerPrefs.SetInt("Vehicle4", 1);
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - Vehicle4Price);
            isLocked = true;

        }
    }
    void setLocks()
    {
        // Starts from unlocked; each branch that matches the current index and an unowned flag
        // then shows the overlay, with the price in its first child's text.
        lockedImage.SetActive(false);
        isLocked = false;

        if (selectedVehicle == 0 && PlayerPrefs.GetInt("Vehicle1") == 0)
        {
            lockedImage.SetActive(true);
            lockedImage.transform.GetChild(0).transform.GetComponent<TextMesh>().text = Vehicle2Price.ToString();
            isLocked = true;
        }

        if (selectedVehicle == 1 && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            lockedImage.SetActive(true);
            lockedImage.transform.GetChild(0).transform.GetComponent<TextMesh>().text = Vehicle2Price.ToString();
            isLocked = true;
        }

        if (selectedVehicle == 2 && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            lockedImage.SetActive(true);
            lockedImage.transform.GetChild(0).transform.GetComponent<TextMesh>().text = Vehicle3Price.ToString();
            isLocked = true;
        }

        if (selectedVehicle == 3 && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            lockedImage.SetActive(true);
            lockedImage.transform.GetChild(0).transform.GetComponent<TextMesh>().text = Vehicle4Price.ToString();
            isLocked = true;
        }
    }

    void setAllGameObjectFalse(GameObject[] mlist)
    {
        for (int i = 0; i < mlist.Length; i++)
        {
            mlist[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// n must be a valid index into mlist.
    /// </summary>
    void setGameObjectActive(GameObject[] mlist, int n)
    {
        mlist[n].gameObject.SetActive(true);
    }

    IEnumerator loadAfterSelectSound()
    {
        // Waiting 1.5 seconds lets the select sound play before the scene change; the wait uses
        // scaled time.
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Vehicle Selection 1");
        StopCoroutine("loadAfterSelectSound");
    }
}
