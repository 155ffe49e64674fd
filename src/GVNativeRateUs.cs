/*
 * Opens this app's own store listing through a market URL built from the application identifier.
 */
using Assets.NativeRateUsPro.Scripts;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class GVNativeRateUs
{
    [DllImport("__Internal")]
    private static extern void _openRateUs();

    public static void openNativeRateUs()
    {
        Application.OpenURL("market://details?id="+Application.identifier);
    }
}
