/*
 * Handles sign-up, sign-in and automatic re-login through PlayFab, and saves and loads the
 * player's chosen icon. Start sets the title ID and shows the offline page when there is no
 * network. If an email was saved earlier, Start then logs in again with the saved email and hashed
 * password. Register checks the sign-up fields and collects failures in errorMsg, then either
 * registers the user, which goes on into Login, or shows the collected errors. Both login paths
 * set the static PlayFabId.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class LoginScript : MonoBehaviour {

    /// <summary>
    /// Set by each successful login callback and stays null until one succeeds.
    /// </summary>
    public static string PlayFabId;
    public GameObject InternetErrorPage;

    //Sing in
    public GameObject SingInEmail;
    public GameObject SingInPass;
    public GameObject SingInPassAgain;

    //Sing up
    public GameObject SingUpEmail;
    public GameObject SingUpPass;
    public GameObject SingUpPassAgain;
    public GameObject SingUpDisplayname;

    public GameObject ErrorPUP;
    public GameObject ErrorPage;

    public GameObject SingupForm;
    public GameObject SinginForm;

    /// <summary>
    /// Set by CheckDetail; registration is sent only when all four are true.
    /// </summary>
    bool checkMail;
    bool checkDsiplayName;
    bool checkPass;
    bool checkRepeat;

    /// <summary>
    /// Gets one line per failed check; Register clears it after CheckDetail so messages don't pile
    /// up across attempts.
    /// </summary>
    string errorMsg;

    string _displayname, _email, _password, _username, IconIDstr;

    private void Start() {
        FirstInitial();
        CheckInternet();
        // Login saves the email only after a successful login, so a non-empty value lets
        // loginInStart reuse the stored credentials without the forms.
        if (!string.IsNullOrEmpty(DataAccessManager.Deserialize<string>("email"))) {
            loginInStart();
        }
    }

    public void FirstInitial() {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";
    }

    public void CheckInternet() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            InternetErrorPage.SetActive(true);
        } else {
            InternetErrorPage.SetActive(false);
        }
    }

    public void CheckDetail() {

        // Only an empty name fails this check; any other text is accepted and lowercased.
        string tempusername = SingUpDisplayname.GetComponent<InputField>().text.ToLower();
        if (string.IsNullOrEmpty(tempusername)) {
            checkDsiplayName = false;
            errorMsg += "*DisplayName incorrect*\n";
        } else {
            checkDsiplayName = true;
            _displayname = SingUpDisplayname.GetComponent<InputField>().text.ToLower();
        }

        // Accepts a quoted or dot-separated local part and a domain that is either a bracketed
        // numeric literal or dotted labels. The match ignores case, but the saved copy is
        // lowercased.
        if (Regex.IsMatch(SingUpEmail.GetComponent<InputField>().text, "^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase)) {
            checkMail = true;
            _email = SingUpEmail.GetComponent<InputField>().text.ToLower();
        } else {
            checkMail = false;
            errorMsg += "*email incorrect*\n";
        }

        // Requires at least eight characters with an uppercase letter, a lowercase letter and a
        // digit: "Abcdefg1" passes, "abcdefg1" fails. The repeat check runs only after this
        // passes, so a weak password reports just the format error.
        if (Regex.IsMatch(SingUpPass.GetComponent<InputField>().text, "^(?=.*?[A-Z])(?=.*?[a-z])(?=.*?[0-9]).{8,}$")) {
            if (SingUpPass.GetComponent<InputField>().text == SingUpPassAgain.GetComponent<InputField>().text) {
                checkRepeat = true;
                checkPass = true;
                _password = SingUpPass.GetComponent<InputField>().text;
            } else {
                checkRepeat = false;
                errorMsg += "*passwords aren't equal*\n";
            }
        } else {
            checkPass = false;
            errorMsg += "*password incorrect*\n";
        }


        if (checkDsiplayName && checkMail && checkPass && checkRepeat) {
            RegisterPlayFabUser(_email, _password, _displayname);
        } else {
            ErrorPUP.GetComponent<Text>().text = errorMsg;
            ErrorPage.SetActive(true);
        }


    }

    //Register  
    public void RegisterPlayFabUser(string Email, string password, string displayname) {
        // The server receives this hash, not the typed text, so every later login must derive the
        // same string for the account to match.
        string h_password = password.GetHashCode().ToString();
        var request = new RegisterPlayFabUserRequest {
            RequireBothUsernameAndEmail = false,
            TitleId = PlayFabSettings.TitleId,
            Email = Email.ToLower(),
            Password = h_password,
            DisplayName = displayname
        };
        PlayFabClientAPI.RegisterPlayFabUser(request,
            result => {
                DataAccessManager.Serialize("username", Email);
                DataAccessManager.Serialize("password", h_password);
                Debug.Log("user with email:" + Email + " and displayname:" + displayname + " created!!");
                // Login takes the raw password and hashes it itself; passing h_password here would
                // hash it twice.
                Login(Email, password);
                SingupForm.SetActive(false);
            },
            error => {
                Debug.Log(error.Error);
                ErrorPUP.GetComponent<Text>().text = "*" + error.ErrorMessage + "*";
                ErrorPage.SetActive(true);
            });
    }
    public void Register() {
        // CheckDetail has already shown any errors, so clearing afterwards starts the next attempt
        // with an empty message.
        CheckDetail();
        clearMSG();
    }

    public void Login(string email, string password) {
        var request = new LoginWithEmailAddressRequest {
            TitleId = PlayFabSettings.TitleId,
            Email = email.ToLower(),
            Password = password.GetHashCode().ToString()
        };
        PlayFabClientAPI.LoginWithEmailAddress(request,
            result => {
                PlayFabId = result.PlayFabId;

                if (result.NewlyCreated) {
                    Debug.Log("(new account singin)");
                    // Both branches save the same pair, and loginInStart sends it unchanged at the
                    // next start.
                    DataAccessManager.Serialize("email", email.ToLower());
                    DataAccessManager.Serialize("password", password.GetHashCode().ToString());
                }
                else {
                    Debug.Log("(existing account singin)");
                    DataAccessManager.Serialize("email", email.ToLower());
                    DataAccessManager.Serialize("password", password.GetHashCode().ToString());
                }
            },
            error => {
                Debug.Log(error.ErrorMessage);
                ErrorPUP.GetComponent<Text>().text = error.ErrorMessage;
                ErrorPage.SetActive(true);
            });
    }
    public void FinalLogin() {
        // The lowercased email matches how registration stored it; the password stays raw because
        // Login hashes it.
        Login(SingInEmail.GetComponent<InputField>().text.ToLower(), SingInPass.GetComponent<InputField>().text);
        // The form is hidden at once, before the asynchronous result arrives; a failure reappears
        // through ErrorPage.
        SinginForm.SetActive(false);
    }

    public void clearMSG() {
        errorMsg = string.Empty;
    }

    public void UpdateUserData(string iconID) {
        // Public permission stores the value under the "icon" key that GetUserData reads back.
        var request = new UpdateUserDataRequest {
            Data = new Dictionary<string, string>
                {
                    {"icon",iconID},
                },
            Permission = UserDataPermission.Public
        };
        PlayFabClientAPI.UpdateUserData(request,
        result => {
            Debug.Log(result.DataVersion.ToString());
        },
        error => {
            Debug.Log(error.ErrorMessage);
        });
    }

    public void GetUserData() {
        var keys = new List<string>() { "icon" };
        var request = new GetUserDataRequest() {
            Keys = keys
        };
        PlayFabClientAPI.GetUserData(request,
            result => {
                // Only the "icon" key was requested, so the loop stops at the first match.
                foreach (var requestedKey in result.Data) {
                    if (requestedKey.Key == "icon") {
                        IconIDstr = requestedKey.Value.Value;
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(IconIDstr)) {
                    // The stored value must be an integer string that is a valid index into
                    // AllChanelsLogo.
                    SetChannelLogoAndName.ChannelLogoIndex = int.Parse(IconIDstr);
                    DataHandler.DataHandlerScript.ChannelLogo_img.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[SetChannelLogoAndName.ChannelLogoIndex];
                }
            },
            error => {
                Debug.Log(error.ErrorMessage);
            });
    }

    public void loginInStart() {
        var request = new LoginWithEmailAddressRequest {
            TitleId = PlayFabSettings.TitleId,
            Email = DataAccessManager.Deserialize<string>("email"),
            Password = DataAccessManager.Deserialize<string>("password")
        };
        PlayFabClientAPI.LoginWithEmailAddress(request,
            result => {
                PlayFabId = result.PlayFabId;

                if (result.NewlyCreated) {
                    Debug.Log("(new account singin)");
                    SingupForm.SetActive(false);
                }
                else {
                    Debug.Log("(existing account singin)");
                    SingupForm.SetActive(false);
                }
            },
            error => {
                Debug.Log(error.ErrorMessage);
                ErrorPUP.GetComponent<Text>().text = error.ErrorMessage;
                ErrorPage.SetActive(true);
            });
    }
}
