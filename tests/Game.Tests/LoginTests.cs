/*
 * Each test runs the login scene from an empty data folder through Play.Run with a script of typed
 * commands, then checks the returned text and the files left behind. Tests that need an existing
 * account first run the Register script. They then delete playerprefs.json, so the next run starts
 * with no saved username while playfab-server.json still holds the account.
 */
using System.IO;
using Xunit;

/// <summary>The login scene's jobs, played from the start with typed commands.</summary>
public class LoginTests
{
    /// <summary>
    /// CheckDetail checks the first page's username, e-mail and passwords before the display name
    /// is typed and register is clicked.
    /// </summary>
    const string Register =
        "type ClientScript.UsernameBox alice.smith\n" +
        "type ClientScript.EmailBox alice@example.com\n" +
        "type ClientScript.PasswordBox1 Secret123\n" +
        "type ClientScript.PasswordBox2 Secret123\n" +
        "click ClientScript.CheckDetail\n" +
        "type ClientScript.DisplaynameBox Alice\n" +
        "click ClientScript.register\n";

    [Fact]
    public void RegisterMakesTheAccountAndGoesToLoading()
    {
        string dir = Play.NewDataDir();
        string output = Play.Run(dir, Register + "show ClientScript.SecondPage\nscene\n");
        Assert.Contains("scene loaded: Loading Scene", output);
        // The new account's username is written to the server file.
        Assert.Contains("alice.smith", File.ReadAllText(Path.Combine(dir, "playfab-server.json")));
    }

    [Fact]
    public void RegisterRefusesPasswordsThatDiffer()
    {
        string output = Play.Run(Play.NewDataDir(),
            "type ClientScript.UsernameBox alice.smith\ntype ClientScript.EmailBox alice@example.com\n" +
            "type ClientScript.PasswordBox1 Secret123\ntype ClientScript.PasswordBox2 Secret124\n" +
            "click ClientScript.CheckDetail\nshow ClientScript.ErrorPUP\nshow ClientScript.ErrorPage\nshow ClientScript.SecondPage\n");
        Assert.Contains("*passwords aren't equal*", output);
        Assert.Contains("ClientScript.ErrorPage: active", output);
        Assert.Contains("ClientScript.SecondPage: inactive", output);
    }

    [Fact]
    public void RegisterRefusesATakenUsername()
    {
        string dir = Play.NewDataDir();
        Play.Run(dir, Register);
        // The saved username goes and the server account stays, so the next run starts at the
        // login scene.
        File.Delete(Path.Combine(dir, "playerprefs.json"));
        // Only the e-mail changes, so the username alone clashes with the first account.
        string output = Play.Run(dir, Register.Replace("alice@", "other@") + "show ClientScript.ErrorPUP\nscene\n");
        Assert.Contains("scene: Login Scene", output);
        Assert.Contains("ClientScript.ErrorPUP: active text=\"*Username not available*\"", output);
    }

    static string SignIn(string password)
    {
        // Ends by showing the error popup and the scene, so a refused sign-in can be seen staying
        // on the login scene.
        return "type ClientScript.SingInUser alice.smith\ntype ClientScript.SingInPass " + password + "\nclick ClientScript.Login\nshow ClientScript.ErrorPUP\nscene\n";
    }

    [Fact]
    public void SignInWithTheAccountOfAnEarlierRun()
    {
        string dir = Play.NewDataDir();
        Play.Run(dir, Register);
        File.Delete(Path.Combine(dir, "playerprefs.json"));
        Assert.Contains("scene loaded: Loading Scene", Play.Run(dir, SignIn("Secret123")));
    }

    [Fact]
    public void SignInRefusesAWrongPassword()
    {
        string dir = Play.NewDataDir();
        Play.Run(dir, Register);
        File.Delete(Path.Combine(dir, "playerprefs.json"));
        string output = Play.Run(dir, SignIn("Wrong1234"));
        Assert.Contains("scene: Login Scene", output);
        Assert.Contains("ClientScript.ErrorPUP: active text=\"Invalid username or password\"", output);
    }

    [Fact]
    public void ASavedUsernameGoesStraightToLoadingUnlessOffline()
    {
        string dir = Play.NewDataDir();
        // A saved username alone sends an online run straight to loading; the offline run stays on
        // the login scene with its no-internet page.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"}}");
        Assert.Contains("scene loaded: Loading Scene", Play.Run(dir, "scene\n"));
        string offline = Play.Run(dir, "scene\nshow ClientScript.InternetErrorPUP\nshow ClientScript.InternetErrorPage\n", offline: true);
        Assert.Contains("scene: Login Scene", offline);
        Assert.Contains("\"NO Internet Connection!\"", offline);
        Assert.Contains("ClientScript.InternetErrorPage: active", offline);
    }

    [Fact]
    public void ForgotPasswordSendsTheMailOrRefusesAMalformedAddress()
    {
        string dir = Play.NewDataDir();
        Play.Run(dir, Register);
        File.Delete(Path.Combine(dir, "playerprefs.json"));
        string output = Play.Run(dir,
            "type ClientScript.ForgotMailText alice@example.com\nclick ClientScript.ForgotPassword\nshow ClientScript.ForgotMailSucess\n" +
            "type ClientScript.ForgotMailText not-a-mail\nclick ClientScript.ForgotPassword\nshow ClientScript.ErrorPUP\n");
        Assert.Contains("ClientScript.ForgotMailSucess: active", output);
        Assert.Contains("\"The entered mail address is incorrect\"", output);
    }

    [Fact]
    public void PlayOfflineGoesToTheMainScene()
    {
        // No account or saved prefs are needed: GoOffline from a new folder reaches the main
        // scene.
        Assert.Contains("scene loaded: Main Scene", Play.Run(Play.NewDataDir(), "click ClientScript.GoOffline\nscene\n"));
    }
}
