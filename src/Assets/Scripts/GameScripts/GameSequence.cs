/*
 * Runs a block-tapping memory test in rounds. In each round span distinct blocks light up one at a
 * time, and the player must click them back either in the order shown or reversed, as
 * Settings.gameType selects. startGame collects the Block-tagged buttons, starts the first round
 * and wires each button to AddSequence. beginGame generates the sequence and plays it. AddSequence
 * records the clicks and checks them on the last one, then either grows span and starts the next
 * round or ends the game in saveGame, which appends a result to the shared GameSceneData list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Timers;
using System;
using System.Diagnostics;
using System.Linq;

public class GameSequence : MonoBehaviour
{

    public List<Button> blocks = new List<Button>();
    public bool gameStarted = false;
    public Button startButton;
    
    public Button backButton;
    public Button stopButton;
    public List<int> inputSequences = new List<int>();
    
    public List<int> sequences = new List<int>();
    public bool correct = true;
    public int inSeqCount = 0;
    /// <summary>
    /// Set once the highlight coroutine has played the sequence; AddSequence ignores clicks until
    /// then.
    /// </summary>
    private bool clickable;
    private static int gameType { get { return Settings.gameType; } }
    /// <summary>
    /// Length of the current sequence; it starts at 2 and grows by one for each correct round.
    /// </summary>
    private int span = 2;
    public Text FB;
    public Text score;
    public Text totalScore;
    public Text totalTime;
    public Text GameOver;
    
    private static System.Timers.Timer aTimer;
    public Stopwatch timer;



    public GameObject WelcomePanel;
    public GameObject BlockPanel;
    public GameObject ResultPanel;

    void Start()
    {
        WelcomePanel.SetActive(true);
        BlockPanel.SetActive(false);
        ResultPanel.SetActive(false);
 
       
    }

    void GetBlocks()
    {
        GameObject[] blockObj = GameObject.FindGameObjectsWithTag("Block");
        for (int i = 0; i < blockObj.Length; i++)
        {
            blocks.Add(blockObj[i].GetComponent<Button>());
            
        }
    }

    void AddListeners()
    {
        foreach (Button block in blocks)
        {
            block.onClick.AddListener(() =>
            {
               AddSequence();
            });
        }
    }

    public void AddSequence()
    {
        if (clickable){
            // inSeqCount counts the clicks in this round, and the answer is checked only when it
            // reaches the sequence length.
            inSeqCount++;
        if (inSeqCount < sequences.Count)
        {
            sequenceInput();
        }
        else if (inSeqCount == sequences.Count)
        {
            sequenceInput();
            
                // A gameType of 0 or below asks for the order shown, and any higher value asks for
                // the reverse order.
                correct = gameType < 1
                    ? CheckSequenceForward(inputSequences, sequences)
                    : CheckSequenceBackward(inputSequences, sequences);
                if (correct)
                {
                    inSeqCount = 0;
                    StartCoroutine (Pause ());
                    inputSequences = new List<int>();
                    // The score shown is the span just passed, set before span moves on to the
                    // next length.
                    score.text = span.ToString();
                    span++;
                    if (span > 9)
                    {
                        saveGame();
                    }
                    else
                    {
                        beginGame();
                    }
                }
                else
                {
                    saveGame();
                }
        }
      }
    }

    void saveGame()
    {
        List < GameSceneData > records = GameSceneData.GetInstance();
        timer.Stop();
            // The score is the longest span passed. Failing at span 5 gives 4, failing the first
            // round gives 0, and clearing span 9 leaves span at 10, which gives 9.
            int finalScore = span == 2 ? 0 : span - 1;
            BlockPanel.SetActive(false);
            ResultPanel.SetActive(true);

             TimeSpan ts = timer.Elapsed;
            // Shows the minutes and seconds of the stopwatch, so 95 s elapsed appears as "01:35".
            string convertedTime = String.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);

            totalScore.text = finalScore.ToString();
            totalTime.text = convertedTime;
            records.Add(new GameSceneData
        {
            gameName = "Corsi",
            totalTime = convertedTime,
            totalScore = finalScore,
            totalError = 0,
            playedTime = DateTime.Now
        });
    }

    /// <summary>
    /// Compares input i with the shown item counted from the end, so a shown 3,7,1 is correct only
    /// as 1,7,3. It is called only when both lists have the same length.
    /// </summary>
    bool CheckSequenceBackward(List<int> inputSequences, List<int> sequences)
    {
        int listCount = inputSequences.Count-1;
        for (int i = 0; i < inputSequences.Count; i++)
        {                 
           if(inputSequences[i] != sequences[listCount])
           {
              return false;
           }
           listCount--;
        }
        UnityEngine.Debug.Log("Sequence Bakward");
        return true;
    }
    IEnumerator Pause()
    {
         yield return new WaitForSeconds (2);
    }
    bool CheckSequenceForward(List<int> inputSequences, List<int> sequences)
    {
        for (int i = 0; i < inputSequences.Count; i++)
        {
            if (inputSequences[i] != sequences[i])
            {
                return false;
            }
           
        }
        return true;
    }

    void sequenceInput()
    {
        // The clicked button is the object the EventSystem has selected. Names have the form Block
        // plus a number, so dropping the first five characters of "Block7" leaves 7.
        string name = EventSystem.current.currentSelectedGameObject.name;
        name = name.Remove(0, 5);
        inputSequences.Add(int.Parse(name));
    }
    public void startGame()
    {
        BlockPanel.SetActive(true);
        WelcomePanel.SetActive(false);
        GetBlocks();

        beginGame();
        AddListeners();
    }

    public void beginGame()
    {
        aTimer = new System.Timers.Timer();
        if (timer == null) timer = new Stopwatch ();
        timer.Start();
        sequences = new List<int>();
       
        // The blocks stay disabled while the sequence plays, so the player can't click during it;
        // highlightButton enables them at the end.
        disableButton(false);
        sequences = GenerateNumber(span);
        StartCoroutine(highlightButton(sequences));
    }

    public void disableButton(bool enable)
    {
        foreach (Button bts in blocks)
        {
            bts.enabled = enable;
        }
    }

    IEnumerator highlightButton(List<int> sequences)
    {
        
        // After a two-second wait, each block is selected for 1.5 s, so a span of 4 takes 2 + 4 ×
        // 1.5 = 8 s.
        yield return new WaitForSeconds(2);

        #region
        for (int i = 0; i < sequences.Count; i++)
        {

            Button bt = GameObject.Find("Block" + sequences[i]).GetComponent<Button>();
                    EventSystem.current.SetSelectedGameObject(bt.gameObject);
                    yield return new WaitForSeconds(1.5f);
                    EventSystem.current.SetSelectedGameObject(null);
        }
        clickable = true;
        disableButton(true);
    }

    List<int> GenerateNumber(int i)
    {
        // The list starts with span placeholder entries and is filled one slot at a time. Any
        // value already in the list is drawn again, so no entry repeats within a round.
        List<int> tempNum = new List<int>(new int[i]);
        for (int c = 0; c < i; c++)
        {
            int n = UnityEngine.Random.Range(0, 10);
            while (tempNum.Contains(n))
            {
                n = UnityEngine.Random.Range(0, 10);

            }
            tempNum[c] = n;
        }
        return tempNum;
    }
    
    #endregion

    public void stopGame()
    {
      gameStarted = false;
      SceneManager.LoadScene(1);
    }

   
    public void Update(){ 

      
            // On Android the back key returns to the NextCorsi scene, the same as goBack.
            if(Application.platform == RuntimePlatform.Android 
            && Input.GetKey(KeyCode.Escape)){
                    SceneManager.LoadScene("NextCorsi");
            }
    }
     
    public void goBack()
    {
        SceneManager.LoadScene("NextCorsi");
    }



}
