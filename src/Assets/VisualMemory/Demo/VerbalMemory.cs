/*
 * Runs a verbal memory test: StartGame swaps the welcome screen for the game screen and shows a
 * random word from a fixed list. The player presses yes if they think the word is new or no if
 * they think it was seen before. Each answer is checked against generatedWord, the list of words
 * already accepted. A right answer adds a point and draws the next word, and a wrong one costs one
 * of three lives. When the last life goes, the stopwatch started in StartGame is read and the
 * score and time are stored through GameSceneData.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

    public class VerbalMemory : MonoBehaviour
    {

        public Stopwatch timer;

        int life = 3, gameLevel;

        public Button yesBtn, noBtn;

        public Text generatedText, scoreValue, lifeValue, finalScore;




        public GameObject welcomeScreen, gameScreen, resultScreen;

        public string newWord;
        /// <summary>
        /// Words already seen by the player; checkWordList compares against it and isCorrect
        /// appends to it.
        /// </summary>
        public List<string> generatedWord;

        public bool isNew = true;
    


  
        public int score = 0;

        /// <summary>
        /// Pool that generateText draws from; draws can repeat, which is what makes a no answer
        /// ever right.
        /// </summary>
        private List<string> words = new List<string> {"birdhouses","recrosses","bareback","prenames","buy","places","mounts","blearily",
            "uprootals","pupilarry","fesses","retrieves","intensifiers","snowmobile","unreformed","glossy","precalculate","blenny",
            "periodontology","consigning","mestizo","backspaces","lurchers","ears","pointedness","pakistani","croakier","yowlers",
            "casking","ambulance","deprecation","antiechoirs","midbody","secondary","cozier","rehydration","hypnotically",
            "ringbolt","lecturing","overthrew","munchies","manic","jonquils","loxing","stereophonically","elongating","toffy",
            "peakish","gorunding","repetitiously","chartist","dowlled","clauted","nunnery","ambulatories","dribs","wrothful",
            "residual","fondler","showery","overplayed","exceeding","fleabites","impersonate","immixed","beekeepers","overprints",
            "grip","jeffersonians","increasable","pettishness","reroutes","crucifies","pa","pictures","arshons","melees","acquirers",
            "omelet","adaptation","additives","rankled","veils","remolding","subset","lilies","interferences","baroque",
            "caniters","confabulating","proclaimer","glory","genuflection","prussian","microphysics","continuances","relegate","meetless",
            "expiated","orgeats","germiest","capstone","calendering","rethread","intellectualization","curlers","unmethodical","purifiers"
        };


 
    private void Start()
        {
        welcomeScreen.SetActive(true);
        resultScreen.SetActive(false);
        gameScreen.SetActive(false);


    }

 void Update(){
    // On Android the Escape (back) key leaves for the NextCorsi scene.
    if ( Application.platform == RuntimePlatform.Android &&
        Input.GetKey( KeyCode.Escape ))
        {
          SceneManager.LoadScene("NextCorsi");
        }

  }

    public void StartGame()
        {

            welcomeScreen.SetActive(false);
            resultScreen.SetActive(false);
            gameScreen.SetActive(true);

            
            generateWord();
             
            // The stopwatch starts here and isIncorrect reads it, so StartGame must run before any
            // answer is given.
            timer = new Stopwatch();
           
            timer.Start();
        }

        private void generateWord()
        {
            newWord = generateText();
            generatedText.text = newWord;
        }

        public void yesBtnClicked()
        {
            // A yes answer is right only when the shown word is not yet in generatedWord.
            isNew = checkWordList(newWord);
            if (isNew)
            {
                isCorrect();

                generateWord();
            }

            else
            {
                isIncorrect();
            }


        }

        public void noBtnClicked()
        {
            // A no answer is right only when the word was already seen; isCorrect then appends it
            // to generatedWord again.
            isNew = checkWordList(newWord);
            if (isNew)
            {
                isIncorrect();
            }
            else
            {
                isCorrect();
                generateWord();
            }
        }

        private void isIncorrect()
        {

            // The check comes before the decrement, so the third wrong answer ends the game and
            // lives go 3, 2, 1, 0.
            if (life == 1)
            {
                // end game
                timer.Stop();

                TimeSpan t = timer.Elapsed;
                // Minutes and seconds of the elapsed time as two-digit fields, e.g. 75 seconds
                // gives 01:15.
                string convertedTime = string.Format("{0:00}:{1:00}",t.Minutes,t.Seconds);


 
                welcomeScreen.SetActive(false);
                resultScreen.SetActive(true);
                gameScreen.SetActive(false);

                life = life - 1;
                lifeValue.text = life.ToString();
                finalScore.text = score.ToString();
                // Stores one result record per finished game; totalError is the literal 3 because
                // the game ends only after three misses.
                GameSceneData.GetInstance().Add(new GameSceneData
                {
                     gameName ="Verbal memory",
                     totalTime = convertedTime,
                     totalScore = score,
                     totalError = 3,
                     playedTime = System.DateTime.Now

                }); 
            }


            else
            {
                life = life - 1;
                lifeValue.text = life.ToString();
                // After a miss that is not the last, the current word is not added to
                // generatedWord and a fresh word is drawn.
                generateWord();
            }
        }

        private void isCorrect()
        {
            generatedWord.Add(newWord);

            score = score + 1;
            scoreValue.text = score.ToString();
        }

        /// <summary>
        /// Returns true when the word is absent from generatedWord, including when the list is
        /// empty, and false when any entry equals it; FirstOrDefault yields null when nothing
        /// matches.
        /// </summary>
        private bool checkWordList(string newWord)
        {
            if (generatedWord.Count < 1) {
                return true;
            }
          

              if (  generatedWord.FirstOrDefault(word => word == newWord) != null)
                {
                    return false;
                }

                return true;
            
        }

        /// <summary>
        /// Picks a uniformly random index from 0 to Count-1, so any word, including one already
        /// shown, can come up on each call.
        /// </summary>
        private string generateText()
        {
            //1. create a random here

            var rand = new System.Random();
            //2. get random index
            var randomIndex = rand.Next(words.Count);
            //3. read the element from list with rendom index

            return words[randomIndex];

        }


  public void GoBack(){
            SceneManager.LoadScene("NextCorsi");
    }
 }
