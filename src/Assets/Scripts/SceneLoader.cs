/*
 * Drives a game-selection menu: each info method hides the game list, shows the dialog box and
 * fills its title and body with that game's rules, closeClicked reverses that, and LoadScene opens
 * a scene by name. On Android the back key jumps to the "NextCorsi" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    public Button numberMemory;
    public Button verbalMemory;
    public Button visualMemory;
    public Button corsiBLock;
    public Text titleText;
    public Text bodyText;
    public Button closeBtn;
    public GameObject dialogBox;
    public GameObject gameList;


    /// <summary>
    /// Input.GetKey stays true while the key is held, so this check fires on every frame until the
    /// scene changes.
    /// </summary>
    void Update(){
        if(Application.platform == RuntimePlatform.Android 
            && Input.GetKey(KeyCode.Escape)){
                    SceneManager.LoadScene("NextCorsi");
            }
    }

    /// <summary>
    /// Logs the requested name before loading; Unity can only load it if a scene with that name is
    /// in the build settings.
    /// </summary>
    public void LoadScene(string sceneName){
      
        Debug.Log(sceneName);
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Restores the list view; every method here sets dialogBox and gameList to opposite active
    /// states.
    /// </summary>
    public void closeClicked(){
        dialogBox.SetActive(false);
        gameList.SetActive(true);
    }

    /// <summary>
    /// The four info methods differ only in the strings they show.
    /// </summary>
    public void numbermemory()
    {
        dialogBox.SetActive(true);
        gameList.SetActive(false);
        titleText.text = "Number memory game";
        bodyText.text = "A random number is displayed for five seconds, afterwards you need to remember and enter the displayed number. The task starts with a single digit number and gradually increases in length. Remember the sequence of numbers to get it correct."; 
    }

    public void verbalmemory()
    {
        dialogBox.SetActive(true);
        gameList.SetActive(false);
        titleText.text = "Verbal memory game";
        bodyText.text = "You will be shown words, one at a time. If you have seen that word during the test click on ‘SEEN’ button. Else if the word is new click in ‘NEW’ button. The number of words to remember will increase continually. You have three strikes until game over."; 
    }

    public void visualmemory()
    {
        dialogBox.SetActive(true);
        gameList.SetActive(false);
        titleText.text = "Visual memory game";
        bodyText.text = "A number of tiles will flash green for five seconds. You have to memorize them and pick them as the tiles reset. The task gets progressively more difficult with every level. You have three strikes until game over."; 
    }

    public void corsiblock()
    {
        dialogBox.SetActive(true);
        gameList.SetActive(false);
        titleText.text = "Corsi block tapping game";
        bodyText.text = "There is a total of nine blocks, you have to observe the sequence of blocks that light up green, and repeat the sequence by taping back in order. The task starts with lighting of two blocks and gradually increases in length up to nine blocks."; 
    }
}
