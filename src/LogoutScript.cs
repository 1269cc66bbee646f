/*
 * Removes the saved email and password entries from PlayerPrefs when signing out.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoutScript : MonoBehaviour {
    public void SingOut() {
        PlayerPrefs.DeleteKey("email");
        PlayerPrefs.DeleteKey("password");
    }
}
