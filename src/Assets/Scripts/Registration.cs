/*
 * Collects a person's personal, diagnosis and medicine details, builds a user name from them,
 * makes the name unique with the server and posts the whole form. Register waits for Checkuname
 * before building the form, because Checkuname writes the final name into the uname field that the
 * form then sends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class Registration : MonoBehaviour
{
    public InputField fname;
    public InputField lname;
    public InputField mm;
    public InputField dd;
    public InputField yyyy;
    public InputField diagnosis;

    public InputField mname;
    public Dropdown unit;
    public Dropdown frequency;
    public InputField dose;

    public DateTime dob;
    public string uname;
    private int prevLength;
    public Button submitButton;
    public Button forwardButton;
    public Button forwardMedButton;

    //to add user created text
    public Text UserCreated;


    //registration function
    public void CallRegister()
    {
        StartCoroutine(Register());

    }

    //registration coroutine
    IEnumerator Register()
    {
        // The date of birth is joined as year-month-day text exactly as typed.
        string date = yyyy.text + "-" + mm.text + "-" + dd.text;
        uname = createUsername(fname, lname, yyyy);
        yield return StartCoroutine(Checkuname(uname));
        WWWForm form = new WWWForm();

        //individual info
        form.AddField("fname", fname.text);
        form.AddField("lname", lname.text);
        form.AddField("dob", date);
        form.AddField("uname", uname);
        form.AddField("diagnosis", diagnosis.text);

        //medicine intake info
        form.AddField("mname", mname.text);
        form.AddField("unit", unit.options[unit.value].text);
        form.AddField("dose", dose.text);
        form.AddField("frequency", frequency.options[frequency.value].text);

        WWW www = new WWW("http://localhost/sqlconnect/register.php", form);
        yield return www;
        // Only a reply of exactly "0" counts as success and returns to scene 0.
        if (www.text == "0")
        {

            SceneManager.LoadScene(0);
        }
        else
        {
            Debug.Log("error creating user" + www.text);
        }
    }

    //user name creation
    private string createUsername(InputField fname, InputField lname, InputField yyyy)
    {
        string firstName = fname.text;
        string lastName = lname.text;
        string year = yyyy.text;

        // Takes the last three characters of each name plus the year, so "Abcdef", "Ghijk" and
        // "1990" give "defijk1990". A name shorter than three characters makes Substring throw,
        // and VerifyInputs enables the submit button only at three or more.
        string firstPart = firstName.Substring(firstName.Length - 3);
        string lastPart = lastName.Substring(lastName.Length - 3);

        string username = firstPart + lastPart + year;
        return username;
    }

    private IEnumerator Checkuname(string uname){

        int i = 1;
        string checkedName = "";
        string baseName = uname;

        // The loop ends when a check leaves the name unchanged. A "0" reply keeps the name, and
        // any other reply tries the base plus a counter, so "defijk1990" becomes "defijk19901",
        // then "defijk19902".
        while (checkedName != uname)
        {
            checkedName = uname;
            WWWForm form = new WWWForm();
            form.AddField("uname", uname);
            WWW www = new WWW("http://localhost/sqlconnect/checkuname.php", form);
            yield return www;
            if (www.text == "0")
            {
                continue;
            }
            else
            {
                uname = baseName + i.ToString();
                i = i + 1;
            }

        }
        this.uname = uname;
    }

    public void VerifyInputs()
    {
        // Both buttons become usable only when every name and date field reaches its minimum
        // length.
        submitButton.interactable = forwardButton.interactable = (fname.text.Length >= 3 && lname.text.Length >= 3
                                    && yyyy.text.Length >= 4 && mm.text.Length >= 2 && dd.text.Length >= 2);
    }

    public void closeRegistration(){
        SceneManager.LoadScene(0);
    }

    public void MedicineName()
    {
        // Either medicine field on its own can enable the next button, and the last field edited
        // decides.
        forwardMedButton.interactable =  (mname.text.Length >= 1) ? true : false;
    }

    public void Dose()
    {
       forwardMedButton.interactable = (dose.text.Length >= 1) ? true : false;
    }
}
