/*
 * Handles two settings-menu buttons. One opens an external web page. The other builds an Android
 * intent for this game's store details page and starts it from the current Unity activity. Awake
 * publishes the instance through the static Instance field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsButtons : MonoBehaviour
{
    public static SettingsButtons Instance;

    private void Awake()
    {
        Instance = this;
    }
    public void FallowUs_btnOnClick()
    {
        Application.OpenURL("https://t.me/example_channel");
    }

    /// <summary>
    /// This needs an Android player, because AndroidJavaClass calls into Java. The intent gets an
    /// action, a URI built by Uri.parse and a target package, and is then passed to
    /// UnityPlayer.currentActivity.startActivity. setPackage limits delivery to the app named by
    /// packageNameOfBazaar.
    /// </summary>
    public void RateUs_btnOnClick()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        string packageNameOfBazaar = "com.farsitel.bazaar";

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
        intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.PelvaNia.LiveTV"));
        intentObject.Call<AndroidJavaObject>("setPackage", packageNameOfBazaar);
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
