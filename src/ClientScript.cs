/*
 * Runs the account screens against PlayFab: sign-in, a two-page sign-up, password recovery and an
 * offline shortcut, with UI buttons calling the public methods. Start checks network reachability
 * and skips to the loading scene when DataAccessManager already holds a saved username. Sign-up
 * takes two steps: CheckDetail validates the first page into the underscore fields and the check
 * flags, then register adds the display name and hands those fields to RegisterPlayFabUser.
 * Sign-in and sign-up both send the lower-cased username and the password's GetHashCode string,
 * and on success save the typed username and unhashed password and load the loading scene.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClientScript : MonoBehaviour
{
    
    /// <summary>
    /// _username, _email and _password are set only by CheckDetail, each when its own check passes,
    /// and register reads them, so they keep the last valid values even after a later failed check.
    /// </summary>
    public string _username;
    public string _email;
    public string _password;
    public string _displayname;
    /// <summary>
    /// Set only by a successful Login; registration leaves it unchanged.
    /// </summary>
    public string PlayFabId;

    public GameObject UsernameBox;
    public GameObject EmailBox;
    public GameObject PasswordBox1;
    public GameObject PasswordBox2;
    public GameObject DisplaynameBox;

    public GameObject FirstPage;
    public GameObject SecondPage;
    public GameObject ErrorPage;
    public GameObject ErrorPUP;

    public GameObject InternetErrorPage;
    public GameObject InternetErrorPUP;

    public GameObject SingInUser;
    public GameObject SingInPass;

    public GameObject ForgotMailText;
    public GameObject ForgotMailSucess;

    /// <summary>
    /// CheckDetail reads all four flags together at its end, and each failing branch sets at least
    /// one of them to false, so a flag left true by an earlier attempt cannot open the second page.
    /// </summary>
    private bool checkMail;
    private bool checkUsername;
    private bool checkPass;
    private bool checkRepeat;
    
    /// <summary>
    /// Each failed check appends one line with +=, and only clearMSG empties it, so messages from
    /// earlier attempts stay in the popup text until that is called.
    /// </summary>
    private string errorMsg;

    //username should start with a letter, letters/numbers/dots are allowed, 5-23 characters long
    Regex sUserNameAllowedRegEx = new Regex(@"^[a-zA-Z][a-zA-Z0-9.]{4,22}$", RegexOptions.IgnoreCase);

    void Start()
    {

        // ###########  PLAYFAB TITLE ID  ###########
        PlayFabSettings.TitleId = "YOUR_TITLE_ID";
        //#################
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            InternetErrorPUP.GetComponent<Text>().text = "NO Internet Connection!";
            InternetErrorPage.SetActive(true);
        }
        else
        {
            // A non-empty saved username counts as signed in; the saved password is not checked
            // here.
            if (!string.IsNullOrEmpty(DataAccessManager.Deserialize<string>("username")))
            {
                SceneManager.LoadScene("Loading Scene");
            }
        }
    }

    // ################################################## SingIn ##################################################
    public void Login()
    {
        LoginWithPlayFabRequest loginRequest = new LoginWithPlayFabRequest();
        loginRequest.TitleId = PlayFabSettings.TitleId;
        // Lower-casing matches the lower-cased name RegisterPlayFabUser sends, so sign-in ignores
        // the case typed at registration.
        loginRequest.Username = SingInUser.GetComponent<Text>().text.ToLower();
        // The typed password is sent as its string.GetHashCode value, the same transform
        // RegisterPlayFabUser applies; the two must stay identical or registered accounts can no
        // longer sign in.
        loginRequest.Password = SingInPass.GetComponent<InputField>().text.GetHashCode().ToString();
        PlayFabClientAPI.LoginWithPlayFab(loginRequest,
        result =>
        {
            // Kept on this instance only; CloudDataScript reads LoginScript.PlayFabId, not this
            // field.
            PlayFabId = result.PlayFabId;

            if (result.NewlyCreated)
            {
                Debug.Log("(new account singin)");
            }
            else
            {
                Debug.Log("(existing account singin)");
            }

            // The username is saved as typed, not lower-cased, under the same keys registration
            // writes, so the next Start skips this screen.
            DataAccessManager.Serialize("username", SingInUser.GetComponent<Text>().text);
            DataAccessManager.Serialize("password", SingInPass.GetComponent<InputField>().text);

            SceneManager.LoadScene("Loading Scene");
        },
        error =>{ Debug.Log(error.ErrorMessage);
            ErrorPUP.GetComponent<Text>().text = error.ErrorMessage;

            ErrorPage.SetActive(true);
        });
    }

    // ################################################## SingUp ##################################################
    private void RegisterPlayFabUser(string username, string Email, string password, string displayname)
    {
        //email regex
        Regex validateEmailRegex = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))" + "(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        //Password regex
        Regex passwordValidition = new Regex(@"^(?=.*?[A-Z])(?=.*?[a-z])(?=.*?[0-9]).{8,}$");

        //Hash password
        string HashedPass = password.GetHashCode().ToString();
        // Email and password are checked again here; if either fails nothing is sent and no
        // message is shown, so callers rely on CheckDetail having passed.
        if (validateEmailRegex.IsMatch(Email) && (passwordValidition.IsMatch(password)))
        {

            RegisterPlayFabUserRequest request = new RegisterPlayFabUserRequest();
            request.TitleId = PlayFabSettings.TitleId;
            request.Username = username.ToLower();
            request.Password = HashedPass;
            request.DisplayName = displayname;
            request.Email = Email.ToLower();

            PlayFabClientAPI.RegisterPlayFabUser(request, result =>
            {
                // Stores the original-case username and plain password, as Login does.
                DataAccessManager.Serialize("username", username);
                DataAccessManager.Serialize("password", password);
                Debug.Log("user with username:" + Email + " and displayname:" + displayname + " created!!");

                SceneManager.LoadScene("Loading Scene");
            },
            error =>
            {
                Debug.Log(error.Error);
                ErrorPUP.GetComponent<Text>().text = "*" + error.ErrorMessage + "*";

                ErrorPage.SetActive(true);
            });
        }
    }
    //Checking fields
    public void CheckDetail()
    {
        //checking username
        string TempUsername = UsernameBox.GetComponent<Text>().text;
        // With the username pattern, "anna.tv" passes (a letter then six allowed characters),
        // while "ab.c" fails because only three characters follow the first letter and at least
        // four are required.
        if (string.IsNullOrEmpty(TempUsername) || !sUserNameAllowedRegEx.IsMatch(TempUsername))
        {
            checkUsername = false;
            errorMsg += "*username incorrect*\n";
        }
        else
        {
            checkUsername = true;
            _username = UsernameBox.GetComponent<Text>().text;
        }

        //checking email
        Regex validateEmailRegex = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))" + "(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        if (validateEmailRegex.IsMatch(EmailBox.GetComponent<Text>().text))
        {
            checkMail = true;
            _email = EmailBox.GetComponent<Text>().text;
        }
        else
        {
            checkMail = false;
            errorMsg += "*email incorrect*\n";
        }

        //checking password
        Regex passwordValidition = new Regex(@"^(?=.*?[A-Z])(?=.*?[a-z])(?=.*?[0-9]).{8,}$");
        // "Abcdefg1" satisfies the uppercase, lowercase and digit lookaheads and the
        // eight-character minimum; "abcdefg1" fails for lack of an uppercase letter.
        if (passwordValidition.IsMatch(PasswordBox1.GetComponent<InputField>().text))
        {
            // The repeat box is compared only after the first box passes the pattern, so a
            // mismatch is reported only for an otherwise valid password.
            if (PasswordBox1.GetComponent<InputField>().text == PasswordBox2.GetComponent<InputField>().text)
            {
                checkRepeat = true;
                checkPass = true;
                _password = PasswordBox1.GetComponent<InputField>().text;
            }
            else
            {
                checkRepeat = false;
                errorMsg += "*passwords aren't equal*\n";
            }
        }
        else
        {
            checkPass = false;
            errorMsg += "*password incorrect*\n";
        }
        //register
        if (checkMail == true && checkPass == true && checkRepeat == true && checkUsername == true)
        {
            FirstPage.SetActive(false);
            SecondPage.SetActive(true);
        }
        else
        {
            ErrorPUP.GetComponent<Text>().text = errorMsg;
            ErrorPage.SetActive(true);
        }
    }

    public void clearMSG()
    {
        errorMsg = string.Empty;
    }

    public void register()
    {
        _displayname = DisplaynameBox.GetComponent<Text>().text;
        // Sends the values stored by the last successful CheckDetail; the display name itself is
        // not validated.
        RegisterPlayFabUser(_username, _email, _password, _displayname);
    }

    public void GoOffline()
    {
        // Loads the main scene with no PlayFab call, so PlayFabId stays unset.
        SceneManager.LoadScene("Main Scene");
    }
    // ################################################## Forgot Password ##################################################
    public void ForgotPassword()
    {
        //email regex
        Regex validateEmailRegex = new Regex("^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))" + "(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase);
        string Email = ForgotMailText.GetComponent<InputField>().text;
        if (validateEmailRegex.IsMatch(Email))
        {
            SendAccountRecoveryEmailRequest request = new SendAccountRecoveryEmailRequest();
            request.Email = Email;
            request.TitleId = PlayFabSettings.TitleId;

            PlayFabClientAPI.SendAccountRecoveryEmail(request, result =>
            {
                ForgotMailSucess.SetActive(true); //show success text
            },
            error =>
            {
                Debug.Log(error.Error);
                ErrorPUP.GetComponent<Text>().text = "*" + error.ErrorMessage + "*";

                ErrorPage.SetActive(true);
            });
        }
        else
        {
            ErrorPUP.GetComponent<Text>().text = "The entered mail address is incorrect";

            ErrorPage.SetActive(true);
        }
    }
}
