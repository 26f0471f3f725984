/*
 * Stores the chosen game type in a static field, offers a return to build-index scene 0, and quits
 * the app when the Android back key is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{

   public Button login;
   public Button register;
   
   public static int gameType;
    public void selectGameType(int val)
    {
        gameType = val;
        Debug.Log(val + "this is number");
    }
    
    public void gotoMainMenu(){
        SceneManager.LoadScene(0);
    }

    void FixedUpdate()
    {
        if(Application.platform == RuntimePlatform.Android 
            && Input.GetKey(KeyCode.Escape)){
            
                Application.Quit();
            
        }
    }
}
