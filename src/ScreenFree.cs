/*
 * Widens the background and loading objects horizontally when the scene starts on screens within
 * one width range.
 */
using UnityEngine;

public class ScreenFree : MonoBehaviour
{

    public GameObject BG;
    public GameObject load;
	void Start()
	{
         
        FitScreenWidth();
        Debug.LogError(Screen.width);
	}
	
	
	void Update()
	{
	    
	}

      public void FitScreenWidth()
    {
        // The lower bound is exclusive: a width of 2340 pixels scales x to 1.5, while 1980 does
        // not. The y and z scales stay as they were.
        if(Screen.width <= 2340 && Screen.width > 1980)
        {
            Vector3 bgScale = BG.transform.localScale;
            bgScale.x = 1.5f;
            BG.transform.localScale = bgScale;
            Vector3 loadScale = load.transform.localScale;
            loadScale.x = 1.5f;
            load.transform.localScale = loadScale;
        }
    }
}
