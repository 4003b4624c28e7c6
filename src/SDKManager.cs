/*
 * Bridges the game to an Android activity that hosts ad SDKs. A single surviving instance
 * registers ad units at start for the vendor chosen by symbol. Other scripts then call
 * AdShowRequest_Unity with a type code and an ID to show banners, interstitials or reward videos.
 * Start, AdShowRequest_Unity and Quit_Unity act only on Android. Ad events come back through the
 * public on... methods, where onAdClick grants coins once after a FreeCoin tap sets "freecoin" to
 * 1. The back key is routed to Quit_Unity.
 */
using UnityEngine;
using System.Collections.Generic;
public class SDKManager : MonoBehaviour
{
    AndroidJavaObject ao;
    static SDKManager instance;
    /// <summary>
    /// Selects which vendor's ad units are registered in Start and which Java method type 7 calls;
    /// only "OPPO", "VIVO" and "XIAOMI" have branches.
    /// </summary>
    private string symbol = "XIAOMI";

    /// <summary>
    /// Each holds four ad unit IDs, filled only in the OPPO branch and passed as arrays to the
    /// multi-unit init.
    /// </summary>
    string[] adnum_1 = new string[4];
    string[] adnum_2 = new string[4];
    static Dictionary<string, int> ax;
    public static SDKManager GetInstance()
    {
        // Returns the instance set by Awake, or creates one if none has been set yet.
        if (instance == null)
        {
            instance = new SDKManager();
        }
        return instance;
    }

    private void Awake()
    {
        // The rename runs before the duplicate check, so every copy gets the fixed name. A later
        // copy is destroyed at once, leaving the first one, which is kept alive across scene
        // loads.
        this.gameObject.name = "SDKManager";
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android) //判断是安卓平台
        {
            
            using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // The activity is cached in ao only here, so ShowToast and showAd rely on this
                // having run on Android.
                ao = jclass.GetStatic<AndroidJavaObject>("currentActivity");

                if (symbol  == "OPPO")
                {
                    adnum_1[0] = "YOUR_OPPO_AD_ID_1";
                    adnum_1[1] = "YOUR_OPPO_AD_ID_2";
                    adnum_1[2] = "YOUR_OPPO_AD_ID_3";
                    adnum_1[3] = "YOUR_OPPO_AD_ID_4";
                      adnum_2[0] = "YOUR_OPPO_AD_ID_5";
                    adnum_2[1] = "YOUR_OPPO_AD_ID_6";
                    adnum_2[2] = "YOUR_OPPO_AD_ID_7";
                    adnum_2[3] = "YOUR_OPPO_AD_ID_8";
                    InitializeAds2("UInitMultipleNativeInterstitialAd", ao, adnum_1, "2608", 1001, 2);
                    InitializeAds2("UInitMultipleNativeInterstitialAd", ao, adnum_2, "2609", 2001, 2);
                    InitializeAds("UInitReward", ao, "YOUR_OPPO_REWARD_AD_ID", "2610", 3001, 2);
                }
                else if (symbol == "VIVO")
                {
                    InitializeAds("UInitInterstitialAd", ao, "YOUR_VIVO_INTERSTITIAL_AD_ID_1", "773", 1001, 2);
                    InitializeAds("UInitInterstitialAd", ao, "YOUR_VIVO_INTERSTITIAL_AD_ID_2", "774", 2001, 2);
                }
                else if (symbol == "XIAOMI")
                {
                    // The numbers 1001, 2001 and 3001 given here match the IDs that
                    // PauseMenuScript and VehicleSelection later pass to AdShowRequest_Unity.
                    InitializeAds("UInitInterstitialAd", ao, "YOUR_XIAOMI_INTERSTITIAL_AD_ID_1", "2928", 1001, 2);
                    InitializeAds("UInitInterstitialAd", ao, "YOUR_XIAOMI_INTERSTITIAL_AD_ID_2", "2929", 2001, 2);
                    InitializeAds("UInitReward", ao, "YOUR_XIAOMI_REWARD_AD_ID", "2930", 3001, 2);
                }
            }
        }
    }


    void Update()
    {
        // Unity reports the Android back button as Escape, so pressing back goes through
        // Quit_Unity.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quit_Unity();
        }
    }
    /// <summary>
    /// 初始化广告
    /// </summary>
    void InitializeAds(string Method, AndroidJavaObject ao, string adId, string openId, int gravity, int limit)
    {
        // The activity is passed both as the call target and as the first argument, followed by
        // the ad ID, the open ID, the number and the limit, in that order.
        ao.Call(Method, new object[] { ao, adId, openId, gravity, limit });
    }
    void InitializeAds2(string Method, AndroidJavaObject ao, string[] adId, string openId, int gravity, int limit)
    {
        // Same call as InitializeAds, but the Java side receives a string array of ad IDs instead
        // of one ID.
        ao.Call(Method, new object[] { ao, adId, openId, gravity, limit });
    }
    /// <summary>
    /// 消息显示
    /// </summary>
    public void ShowToast(string msg = "")
    {
        ao.Call("showToast", new object[] { msg });
    }
    public void showAd(int ID = 0)
    {
        string type = ao.Call<string>("getChannel");
        
        switch (type)
        {
            case "oppo": break;
            case "vivo":
                break;
            case "4399":
                break;

            default:
                break;
        }

    }


    public void AdShowRequest_Unity(ushort Type, int ID = 0)
    {
        Debug.Log("调用广告了     " + Type + "   " + ID);
        if (Application.platform == RuntimePlatform.Android) //判断是安卓平台
        {
            // The current activity is fetched again on each request instead of reusing ao.
            using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    // Type codes 1 to 7 each pick one Java method; any other type is logged and
                    // otherwise ignored. For example, type 7 with ID 2001 while symbol is "XIAOMI"
                    // calls UShowInterstitialAd(2001).
                    if (Type == 1)
                        jo.Call("UShowBanner");
                    else if (Type == 2)
                        jo.Call("UCloseBanner");
                    else if (Type == 3)
                    {
                        Debug.Log("执行插屏   " + ID);
                        jo.Call("UShowInterstitialAd", ID);
                    }
                   else if (Type == 4)
                        jo.Call("UShowInterstitialAd2", ID);
                    else if (Type == 5)
                    {
                        Debug.Log("执行激励视频：" + ID);
                        jo.Call("UShowReward", ID);
                    }
                    else if (Type == 6)
                    {
                        Debug.Log("执行原生插屏：" + ID);
                        jo.Call("UShowNativeInterstitialAd", ID);
                    }
                    else if (Type == 7)
                    {
                        if (symbol == "OPPO")
                        {
                            Debug.Log("执行一对多原生插屏：" + ID);
                            jo.Call("UShowMultipleNativeInterstitialAd", ID);
                        }
                        else if (symbol == "VIVO")
                        {
                            Debug.Log("执行插屏   " + ID);
                            jo.Call("UShowInterstitialAd", ID);
                        }
                        else if (symbol == "XIAOMI")
                        {
                            Debug.Log("执行插屏   " + ID);
                            jo.Call("UShowInterstitialAd", ID);
                        }
                    }

                }
            }
        }
    }

    public void Quit_Unity()
    {
        if (Application.platform == RuntimePlatform.Android) //判断是安卓平台
        {
            using (AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jclass.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    //如果是vivo，让vivo决定退出游戏，rream逻辑中调用唯一的退出游戏api
                    if (symbol == "VIVO")
                    {
                        // On VIVO the activity is asked first; a true result means it handles the
                        // exit itself, so UQuitGame is skipped.
                        bool isExit = jo.Call<bool>("UBackPressed", jo);
                        Debug.Log("这里是测试代码Quit_Unity中isExit的值为：" + isExit);
                        if (isExit)
                        {
                            return;
                        }
                    }
                    jo.Call("UQuitGame", jo);
                }
            }
        }
    }


    public void onAdReady(object obj)
    {
        print("WD_LOG--onAdReady--obj:" + obj);
    }

    public void onAdClose(object obj)
    {
        print("WD_LOG--onAdClose--obj:" + obj);
        // The reward ad's end ends its FreeCoin tap, so a later click on another ad grants nothing.
        PlayerPrefs.SetInt("freecoin", 0);
    }

    public void onAdShow(object obj)
    {
        print("WD_LOG--onAdShow--obj:" + obj);
    }

    public void onAdFailed(object obj)
    {
        print("WD_LOG--onAdFailed--obj:" + obj);
    }

    public void onAdClick(object obj)
    {
        print("WD_LOG--onAdClick--obj:" + obj);
        // The flag limits the grant to one click per FreeCoin tap. With 1200 stored, a click
        // raises it to 1700 and clears the flag, so further clicks add nothing.
        if (PlayerPrefs.GetInt("freecoin") == 1)
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + 500);
            PlayerPrefs.SetInt("freecoin", 0);
        }
    }
    public void onShowMsg(object obj)
    {
    }
}
