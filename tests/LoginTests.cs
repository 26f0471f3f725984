/*
 * Checks registration and login against the in-memory Server, which the static constructor starts
 * once, before the class's first test. Server users stay for the whole run, so each test registers
 * its own names. Register types every field, calls each check after its fields, submits, and
 * returns the user name the Registration script made.
 */
using Xunit;

public class LoginTests
{
    static LoginTests()
    {
        Server.Start();
    }

    // registers the person from the player and gives the user name that it got
    static string Register(string first, string last, string year)
    {
        Play.Run("load Registration", "wire submitButton CallRegister", "type fname " + first, "type lname " + last,
            "type yyyy " + year, "type mm 04", "type dd 09", "call VerifyInputs", "type mname Aspirin", "call MedicineName",
            "type dose 5", "call Dose", "type diagnosis mild", "type unit mg", "type frequency daily");
        var registration = Play.Script<Registration>();
        Assert.Contains("scene 0", Play.Run("click submitButton", "wait 0.2"));
        return registration.uname;
    }

    [Fact]
    public void RegistrationNeedsFullNamesAndGivesTheNextFreeUserName()
    {
        // A two-letter last name keeps submit and forward not interactable, and the click on
        // submit is refused.
        var output = Play.Run("load Registration", "type fname Alice", "type lname Sm", "type yyyy 1990", "type mm 01",
            "type dd 02", "call VerifyInputs", "show", "click submitButton");
        Assert.Contains("submitButton not interactable", output);
        Assert.Contains("forwardButton not interactable", output);
        Assert.Contains("submitButton is not interactable", output);
        output = Play.Run("type lname Smith", "call VerifyInputs", "call MedicineName", "show");
        Assert.Contains("submitButton colour", output);
        Assert.Contains("forwardMedButton not interactable", output);
        Assert.Contains("forwardMedButton colour", Play.Run("type dose 5", "call Dose", "show"));

        // The name joins the last three letters of each name with the year, so "Alice" and "Smith"
        // give "iceith1990"; registering the same person again gives "iceith19901" because the
        // first name is already taken on the server.
        Assert.Equal("iceith1990", Register("Alice", "Smith", "1990"));
        Assert.Equal("iceith19901", Register("Alice", "Smith", "1990"));
        Assert.Contains("scene 0", Play.Run("load Registration", "call closeRegistration"));
    }

    [Fact]
    public void LoginGreetsARegisteredUserAndTheSessionLastsUntilLogOut()
    {
        var name = Register("Robert", "Jones", "1985");
        // Logs out first, so a session left by an earlier test does not skip the login panel.
        DBManager.logOut();
        var output = Play.Run("load MainMenu", "wire signin CallLogin", "wait 0.1", "show", "type uname nobody", "click signin", "wait 0.1", "show");
        Assert.Contains("LoginPanel\nMainMenuPanel inactive\nSigninPanel inactive", output);
        // The server answers "5: No such user" for a name it never registered, and the printed
        // failure carries that code.
        Assert.Contains("User login failed #5: No such user", output);
        Assert.Contains("msg text \"User login failed \"", output);
        Assert.Contains("msg text \"\"", Play.Run("type uname", "call UsernameCheck", "show"));
        Assert.False(DBManager.loggedIn);

        output = Play.Run("type uname " + name, "click signin", "wait 0.1", "show");
        Assert.Contains("LoginPanel inactive\nMainMenuPanel\n", output);
        Assert.Contains("userText text \"Hello, " + name + "\"", output);
        Assert.True(DBManager.loggedIn);
        // DBManager keeps the session in statics, so reloading MainMenu goes straight to the menu.
        Assert.Contains("LoginPanel inactive\nMainMenuPanel\n", Play.Run("load MainMenu", "wait 0.1", "show"));
        Assert.Contains("scene 1", Play.Run("call GoToRegister"));
        Assert.Contains("scene 2", Play.Run("load MainMenu", "call GoToSetting"));
        Assert.Contains("scene 3", Play.Run("load MainMenu", "call GoToGame"));

        DBManager.logOut();
        Assert.False(DBManager.loggedIn);
        Assert.Contains("LoginPanel\nMainMenuPanel inactive", Play.Run("load MainMenu", "wait 0.1", "show"));
    }
}
