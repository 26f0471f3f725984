/*
 * Shows either the login panel or the main menu, depending on whether DBManager already holds a
 * user name, and links to the other scenes by build index. Login posts the typed name to a server
 * script and switches panels when it succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public InputField uname;
    public Button signin;
    public GameObject LoginPanel;
    public GameObject MainMenuPanel;
    public GameObject SigninPanel;
    public Text msg;
    public Text userText;

    void Awake()
    {
        // A null name means nobody has logged in yet, so the login panel is shown.
        bool isloggedin = DBManager.uname == null? false : true;
        SigninPanel.gameObject.SetActive(false);
        showMainMenu(isloggedin);
    }

    public void CallLogin()
    {
        StartCoroutine(Login());
    }

    IEnumerator Login()
    {
        WWWForm form = new WWWForm();
        form.AddField("uname", uname.text);
       
        WWW www = new WWW("http://localhost/sqlconnect/login.php", form);
        yield return www;
        // A reply whose first character is '0' counts as success; an empty reply or any other
        // reply shows the failure message.
        if (!string.IsNullOrEmpty(www.text) && www.text[0] == '0')
        {
             DBManager.uname = uname.text;

            LoginPanel.gameObject.SetActive(false);
            MainMenuPanel.gameObject.SetActive(true);
            SigninPanel.gameObject.SetActive(false);
            userText.text = "Hello, "+ uname.text;

           
        }
        else
        {
            msg.text = "User login failed " +  "";
            Debug.Log("User login failed #" + www.text);
        }
       
    }

    public void UsernameCheck()
    {
        // Clears the old error text once the user empties the name field.
        if(msg.text.Length >= 1 && uname.text.Length == 0)
        {
             msg.text = "";
        }
    }

    void showMainMenu(bool enable){
        LoginPanel.gameObject.SetActive(!enable);
        MainMenuPanel.gameObject.SetActive(enable);
        userText.text = "Hello, "+ DBManager.uname;
    }

    public void GoToRegister(){
       SceneManager.LoadScene(1);
    }

    public void GoToSetting()
    {
        SceneManager.LoadScene(2);
    }

    public void GoToGame()
    {
         SceneManager.LoadScene(3);
    }
}
