/*
 * Keeps the player's cash total in PlayerPrefs under the static key CASH_STR and shows or hides a
 * cash bundle canvas. The static helpers go through the one instance kept by Awake, so setCash and
 * addCash need that instance to exist. After each write they call the single registered refresh
 * callback so listeners can redraw.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class cashBundlesManager : MonoBehaviour {

    public delegate void noParDelegate();
    public static noParDelegate refreshDelegate;
    public static noParDelegate TestDelegate;

    public static cashBundlesManager instance;


    public static string CASH_STR = Constants.TOTAL_CASH;
    public GameObject canvasGameobject;
    public IN_APP_GameCont InAppScript;
    public int[] cashRewards_Videos= { 100, 1000 };
    public string CASH_STR_ASSIGN = Constants.TOTAL_CASH;


    void Awake()
    {
        // The first instance is kept across scene loads, and any later copy only logs an error.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        if (instance != this)
        {
            Debug.LogError("Violation of Singelton pattern " + this);

        }
    }


    void Start () {
        // The static key changes only here, so calls made before Start read and write under
        // Constants.TOTAL_CASH.
        CASH_STR = CASH_STR_ASSIGN;
    }


    void Update1 () {
		
	}



    public void showHideCashBundle(bool booleanV) {
        if (booleanV)
        {

            canvasGameobject.SetActive(true);
            // The first child is switched on too, because hiding only turns off the canvas.
            canvasGameobject.transform.GetChild(0).gameObject.SetActive(true);

        }
        else
        {
            canvasGameobject.SetActive(false);
        }
    }

    public static void showCashBundle() {
        if (instance)
        {
            instance.showHideCashBundle(true);
        }
    }

    public void hideCashBundle() {
        showHideCashBundle(false);
    }

    public static void hideCashBundleS() {
        if (instance)
        {
            instance.showHideCashBundle(false);
        }
    }


    /// <summary>
    /// Clearing the delegate first keeps only one callback, replacing any earlier one.
    /// </summary>
    public static void setRefreshDelegate(noParDelegate methodName) {
        refreshDelegate = null;
        refreshDelegate += methodName;
    }


    void allRefreshes()
    {
        // With no callback set, the call throws, and the empty catch swallows that like any other
        // error.
        try
        {
            refreshDelegate();
        }
        catch { }
    }


    public static void setCash(int cashi)
    {
        UnityEngine.MonoBehaviour.print("prefs   " + cashi);
        PlayerPrefs.SetInt(CASH_STR, cashi);
        instance.allRefreshes();
    }

    public static void addCash(int cashi)
    {
        UnityEngine.MonoBehaviour.print("prefs    " + (cashi));
        // A key that is not set reads as 0, so with 500 stored, addCash(100) stores 600.
        PlayerPrefs.SetInt(CASH_STR, cashi+PlayerPrefs.GetInt(CASH_STR));
        instance.allRefreshes();
    }



    public static int getCash() {
        return PlayerPrefs.GetInt(CASH_STR);
    }



    public  void unlockAll_Button(int i) {
        // Only 0 and 1 start an unlock, and other values do nothing.
        if (i == 0)
        {
            InAppScript.unlockAllButton4();
        }

        if (i == 1)
        {
            InAppScript.unlockAllButton_vehicles();
        }
    }


}
