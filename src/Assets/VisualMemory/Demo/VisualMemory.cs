/*
 * Runs a visual memory grid game: beginGame builds or refreshes a square grid of buttons, lights a
 * random set of distinct cells green for a few seconds, then lets the player click them back.
 * Clicks go through turnGreenOrBlack, which marks hits green and misses black and starts
 * CheckGame. Three misses cost a life and replay the level, while finding every lit cell advances
 * the level. The grid grows by one row and column every two levels, and the number of lit cells
 * grows by one each level. btns, turnedList and selectedList are shared by these methods, and
 * after the last life the time and level are shown and saved via GameSceneData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

  public class VisualMemory : MonoBehaviour
    {
       

        [SerializeField] Transform puzzelfied;
        public GameObject GamePanel,ResultPanel;
        public Text FinalLevelText;
        public Text FinalTotalTime;

       


        [SerializeField] GameObject btn;
        public Button startBtn;

        int life = 3;
        /// <summary>
        /// Side length of the grid; starts at 3x3 and grows in CheckGame.
        /// </summary>
        int numberOfBlock = 3;
        private int errorCounter;
        int gameLevel;
        /// <summary>
        /// Counts levels passed at the current grid size; at 2 it wraps to 0 and numberOfBlock
        /// grows, and a 0 here makes beginGame call BuildBlock.
        /// </summary>
        int blockCounter;
        /// <summary>
        /// turnedBlack counts wrong clicks in the current round; CheckGame acts when it reaches 3.
        /// </summary>
        int turnedGreen,turnedBlack;
  private GridLayoutGroup glg;
        public GameObject Memorize;
  

        public List<Button> btns = new List<Button>();
        public List<int> generateNumberList = new List<int>();

        private List<Button> turnedList = new List<Button>();
        private List<Button> selectedList = new List<Button>();

        // Start is called before the first frame update
        void Start()
        {
            startBtn.onClick.AddListener(() => { beginGame(); });
        }

 void Update(){
    if ( Application.platform == RuntimePlatform.Android &&
        Input.GetKey( KeyCode.Escape ))
        {
          SceneManager.LoadScene("NextCorsi");
        }

  }

        public void beginGame()
        {
  // The start time is taken only on the first round, so the total time spans every level and
  // retry.
  if(!isRunning){
            isRunning = true;
            startTime = Time.time;
          }
            generateNumberList = new List<int>();

            Memorize.SetActive(false);
            GamePanel.SetActive(true);
            LevelText.text = (gameLevel + 1).ToString();
            LifeText.text = life.ToString();
            turnedGreen = 0;
            turnedBlack = 0;


            // On a retry at an unchanged size with blockCounter 0, BuildBlock finds every cell
            // present and adds none, only refreshing btns.
            if (blockCounter == 0)
            {
                BuildBlock(numberOfBlock);
                
                
            }

            if(btns.Count != 0)
            turnAllGrey();

            generateNumberList = GenerateNewSequence(gameLevel);


            StartCoroutine(TurnBlocks(generateNumberList));
            // Listeners are attached at once, but turnAllGrey has disabled the buttons, so clicks
            // take effect only after TurnBlocks re-enables them.
            AddListeners();
        }
  
  IEnumerator CheckGame()
        {
            // Three wrong clicks in a round cost a life; the short wait lets the black cell show
            // before the grid resets.
            if (turnedBlack == 3)
            {
                yield return new WaitForSeconds(0.2f);
                life -= 1;
             
                  if (life == 0)
                  {
                     stopTime = Time.time;
                    ShowResult();
                    SaveResult();
                   
                  }
                else 
               
                  {
                    RemoveListeners();
                    turnAllGrey();
                    beginGame();
                  }
                yield break;
                
            }

            // selectedList holds only distinct lit cells, so equal counts mean every lit cell was
            // found.
            if (selectedList.Count == turnedList.Count)
            {
                

                yield return new WaitForSeconds(0.2f);
                RemoveListeners();
                turnAllGrey();
                // Example: a win at level 0 on 3x3 gives level 1, still 3x3; the next win sets
                // blockCounter back to 0 and grows the grid to 4x4 for level 2.
                gameLevel += 1;
                blockCounter += 1;
                if (blockCounter >= 2)
                {
                    blockCounter = 0;
                    numberOfBlock += 1;
                    
                }
                beginGame();
            }
        }

        //Show Result Panel
        void ShowResult(){

          Memorize.SetActive(false);
            GamePanel.SetActive(false);
            ResultPanel.SetActive(true);
            // Seconds between the first beginGame and the loss of the last life, truncated to
            // whole seconds.
            timerTime = stopTime - startTime;
            secondInt = (int)timerTime;
            
           // Shows gameLevel, the number of levels cleared, which is one less than the level
           // number shown during play.
           FinalLevelText.text =gameLevel.ToString();
           FinalTotalTime.text = secondInt.ToString()+ "s";
        }


    void SaveResult(){
                 GameSceneData.GetInstance().Add(new GameSceneData
                {
                     gameName ="Visual Memory",
                     totalTime = secondInt.ToString(),
                     totalScore = gameLevel,
                     totalError = 3,
                     playedTime = System.DateTime.Now

                }); 
   }

        //remove listeners after every level
        void RemoveListeners()
        {
            foreach (Button btn in btns)
            {
                // Each beginGame adds another listener per button, so clearing here keeps one
                // click from calling turnGreenOrBlack more than once.
                btn.onClick.RemoveAllListeners();
            }

            turnedList = new List<Button>();
            selectedList.Clear();
        }

        //turn all block grey(initial color)
        void turnAllGrey()
        {
            foreach (Button btn in btns)
            {
                // Disabling the Button component makes the cells ignore clicks while grey and
                // during the display phase.
                btn.enabled = false;
                btn.GetComponent<Image>().color = new Color32(97, 97, 97, 255);
            }
        }

        //after a short delay, show the blocks green for 5 seconds
        IEnumerator TurnBlocks(List<int> generateNumberList)
        {
            yield return new WaitForSeconds(.5f);
            turnedList = new List<Button>();
            foreach (var num in generateNumberList)
            {
                var name = num.ToString();
                // Cells are matched by name, which BuildBlock sets to the cell's index as text.
                var turnedButton = btns.Find((btn) => btn.name == name);
                turnedList.Add(turnedButton);
                turnedButton.GetComponent<Image>().color = Color.green;


            }

            yield return new WaitForSeconds(5);

            foreach (Button btn in turnedList)
            {

                btn.GetComponent<Image>().color = new Color32(97, 97, 97, 255);

            }

            foreach (Button btn in btns)
            {
                btn.enabled = true;
            }



        }

        void AddListeners()
        {
            foreach (Button btn in btns)
            {
                btn.onClick.AddListener(() => { turnGreenOrBlack(); });
            }

            
        }
       

        //turn clicked block green or black
        void turnGreenOrBlack()
        {
            // The clicked cell is taken from the event system's current selection and matched by
            // name against the lit cells.
            var clickedBlock = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            var selectedButton = turnedList.Find(btn => btn.name == clickedBlock.name);
            if (selectedButton != null)
            {
                // Clicking a cell already found changes nothing, but CheckGame still runs.
                if (!selectedList.Contains(selectedButton))
                {
                    selectedButton.GetComponent<Image>().color = Color.green;
                    selectedList.Add(selectedButton);
                    turnedGreen += 1;
                }
            }
            else
            {
                
                clickedBlock.GetComponent<Image>().color = Color.black;
                 // Every click on an unlit cell counts, including repeated clicks on the same
                 // cell.
                 turnedBlack  +=1;
            }


            StartCoroutine(CheckGame());
        }

        //Generate a list of integer(no repeat of number)
        List<int> GenerateNewSequence(int GL)
        {
            // Example: level 0 on a 3x3 grid gives 3 numbers; Random.Range with int bounds
            // excludes the upper bound, so values run from 1 to 8.
            int list_length = GL + 3; //Length of list
            int num_range = numberOfBlock * numberOfBlock; //pick a range based on number of block(number of block = 3 then  3*3 = 9)

            // Starts as zeros; since 0 is never drawn, these placeholders never match in the
            // Contains check.
            var list = new List<int>(new int[list_length]);

            for (int i = 0; i < list_length; i++)
            {
                int num = UnityEngine.Random.Range(1, num_range);
                while (list.Contains(num))
                {
                    num = UnityEngine.Random.Range(1, num_range);

                }

                list[i] = num;

            }

            return list;
        }
        
        //Build block panel
        void BuildBlock(int NOB)
        {
            
            int NOB_square = NOB * NOB;  

            // When growing, only the missing cells are created: going from 3x3 to 4x4 adds 16 - 9
            // = 7 buttons named 9 to 15.
            if(btns.Count>0)
            NOB_square = NOB_square - btns.Count ;
                                                           
           glg = puzzelfied.gameObject.GetComponent<GridLayoutGroup>();
            glg.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            glg.constraintCount = NOB;
            // Cells fill the panel height minus the 20-unit top and bottom padding, e.g. a height
            // of 640 with NOB 3 gives square cells of 200.
            var x = glg.GetComponent<RectTransform>().rect.height - 40f;
            glg.padding.bottom = 20;
            glg.padding.top = 20;

            float tx = ((x) / NOB);
            glg.cellSize = new Vector2(tx, tx);




            for (var i = 0; i < NOB_square; i++)
            {
                var go = Instantiate(btn);
                if(btns.Count > 0)
                go.name = (btns.Count + i).ToString();
                else go.name = i.ToString();
                go.transform.SetParent(puzzelfied, false);
            }

            GetButtons();
        }


        void GetButtons()
        {
            // Reloads btns from every active object tagged PuzzleButton, so old and new cells both
            // end up in the list.
            var objs = GameObject.FindGameObjectsWithTag("PuzzleButton");
            btns = new List<Button>();
            for (var i = 0; i < objs.Length; i++)
                btns.Add(objs[i].GetComponent<Button>());
        }


    private float stopTime,startTime,timerTime,milisecond,secondInt;
    public Text LevelText, LifeText;

    bool isRunning = false;
public void BackPressed(){
            SceneManager.LoadScene("NextCorsi");
}
}
