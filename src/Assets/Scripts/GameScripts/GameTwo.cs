/*
 * Calls GameSceneData.GetInstance() on Start, and returns to build-index scene 1 through the
 * back() handler or the Android Escape key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameTwo : MonoBehaviour
{
    void Start()
    {
       GameSceneData.GetInstance();
    }

    public void back(){
        SceneManager.LoadScene(1);
    }
    void Update(){      
            if(Application.platform == RuntimePlatform.Android 
            && Input.GetKey(KeyCode.Escape)){
                    SceneManager.LoadScene(1);
            }
    }

}
