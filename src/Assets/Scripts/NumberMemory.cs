/*
 * Runs a digit-memory test in levels: each level shows count random digits for five seconds, then
 * asks the player to type them back. beginGame generates the digits and starts OutAndIn, which
 * displays them and then swaps to the input screen. OnSubmit parses the typed text, compares it
 * with the digits and shows the result screen. A correct answer raises count and level l, and a
 * wrong one records the game in the shared GameSceneData list.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NumberMemory : MonoBehaviour
{
    /// <summary>
    /// Number of digits in the next sequence. It starts at 1 and stays one more than l while the
    /// game runs.
    /// </summary>
    private int count = 1;
    public int l;
    public Text level;
    public Text seqGen;
    public Text finalseq;
    public Text finalLevel;
    public Text finalInput;
    public Text time;
    public Text resulttext;
    public Button BeginBtn;
    public Button SubmitBtn;
    public Button NextBtn;
    public Button TryAgain;
    public Button Back;
    public bool error;
    public Time totalTime;

    public List<int> sequenceNum = new List<int>();
    public string sequenceString = "";

    //user-datas
    public GameObject displayscreen;
    public GameObject WelcomePanel;
    public GameObject inputscreen;
    public GameObject Resultscreen;
    public GameObject slider;
    public Slider sd;
    public InputField inNumber;
    public List<int> inputNumber;

    public string innum;
    public string outnum;

    private float stopTime;
    private float startTime;
    private float timerTime;
    private bool isRunning;
    public float milisecond;
    public float secondInt;

    /// <summary>
    /// Seconds left in the five-second display; Update counts it down and uses it to drive the
    /// slider.
    /// </summary>
    private float timeleft;

    // Start is called before the first frame update
    void Start()
    {
        timeleft = 5;
        BeginBtn.onClick.AddListener(() =>
        {
            beginGame();
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (timeleft > 0)
        {
            timeleft -= Time.deltaTime;
            // The slider moves from 1 to 0 over five seconds, so 2 s in gives 3/5 = 0.6.
            sd.value = timeleft / 5;
            
        }
        // Live elapsed time, updated each frame. The time shown at the end comes from showResult,
        // which recomputes it as stopTime minus startTime.
        timerTime = stopTime + (Time.time - startTime);
        secondInt = (int)timerTime;
        if(Application.platform == RuntimePlatform.Android 
            && Input.GetKey(KeyCode.Escape)){
                    SceneManager.LoadScene("NextCorsi");
            }
    }

    public void assignNumber()
    {
        inputNumber = new List<int>();
        var numberText = inNumber.text;
        for (var i = 0; i < numberText.Length; i++)
        {
            var c = numberText[i];
            // Each character is parsed as one digit, so "372" gives 3,7,2; int.Parse throws on any
            // character that is not a digit.
            inputNumber.Add(int.Parse(c.ToString()));
        }
    }

    public void beginGame()
    {
        // startTime is set only when the clock isn't already running, so later levels keep timing
        // from the first one; reset clears isRunning to restart the clock.
        if (!isRunning)
        {
            isRunning = true;
            startTime = Time.time;
        }
        sd.gameObject.SetActive(true);
        enableDisplay();
        WelcomePanel.SetActive(false);
        BeginBtn.gameObject.SetActive(false);
        sequenceNum = GenerateNewSequence(count);
        StartCoroutine(OutAndIn(sequenceNum));
    }




   

    IEnumerator OutAndIn(List<int> seq)

    {
        // Builds the displayed text from sequenceNum with a space after each digit, such as "3 7 1
        // ".
        sequenceString = null;
        foreach(int j in sequenceNum)
        {
            sequenceString = sequenceString + j.ToString() + " ";
        }
        seqGen.text = sequenceString;
        sd.value = 1;
        timeleft = 5;
        // The digits stay on screen for the same five seconds the slider counts down, and then the
        // input screen replaces them.
        yield return new WaitForSeconds(5f);
        displayscreen.SetActive(false);
        inputscreen.SetActive(true);
        Resultscreen.SetActive(false);
    }

    public void OnSubmit()
    {
        assignNumber();
        if (CheckSequence())
        {
            count = count+1;
            l = l + 1;
            error = false;
            showResult("Correct!!");
        }
        else
        {
            error = true;
            showResult("Game Over!!");
            // showResult runs first, so time.text already holds this game's seconds when
            // SaveResult copies it.
            SaveResult();
        }
        return;
    }

    private void SaveResult()
    {
        List < GameSceneData > records = GameSceneData.GetInstance();
        records.Add(new GameSceneData
        {
            gameName = "Number Memory",
            totalTime = time.text,
            totalScore = l,
            totalError = 3,
            playedTime = DateTime.Now
        });
    }

    public void showResult(string result)
    {
        //clear input field and stop Timer
        finalInput.text = "";
        stopTime = Time.time;

        displayscreen.SetActive(false);
        inputscreen.SetActive(false);
        Resultscreen.SetActive(true);

        var numberText = inNumber.text;
        for (var i = 0; i < numberText.Length; i++)
        {
            var c = numberText[i];
            finalInput.text = finalInput.text + " " + c.ToString();
        }

        // Seconds from the first beginGame to this submission, truncated, so 12.8 s shows as "12
        // s".
        timerTime = stopTime - startTime;
        secondInt = (int)timerTime;
        resulttext.text = result;
        finalLevel.text = l.ToString();
        time.text = secondInt.ToString() + " s";

        finalseq.text = sequenceString;

        
        if (error)
        {
            DisableBtn();
        }
        else
        {
            DisableBtn();
        }
    }

    private void DisableBtn()
    {
        Back.gameObject.SetActive(error);
        NextBtn.gameObject.SetActive(!error);
    }

    private bool CheckSequence()
    {
        // Different lengths fail at once, so an empty entry never matches a sequence.
        if (sequenceNum.Count == inputNumber.Count)
        {
            for (var i = 0; i < sequenceNum.Count; i++)
            {
                if (sequenceNum[i] != inputNumber[i])
                {
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private List<int> GenerateNewSequence(int count)
    {

        List<int> sequences = new List<int>(new int[count]);
        for (var i = 0; i < count; i++)
        {

            // Unity's integer Range leaves out the upper bound, so each digit is between 1 and 8,
            // and digits may repeat.
            var n = UnityEngine.Random.Range(1, 9);
            sequences[i] = n;
            print(sequences[i]);
           
        }


        return sequences;
    }

    public void reset()
    {
        count = 1;

        enableDisplay();
        inNumber.text = "";
        isRunning = false;
        beginGame();


        l = 0;


    }


    // Enable display 
    public void enableDisplay()
    {
        inNumber.text = "";
        displayscreen.SetActive(true);
        inputscreen.SetActive(false);
        Resultscreen.SetActive(false);
    }

    public void GoBack()
    {
      
        SceneManager.LoadScene("NextCorsi");
    }
}
