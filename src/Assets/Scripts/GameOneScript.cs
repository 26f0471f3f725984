/*
 * SaveData calls GameSceneData.GetInstance() and then loads the scene at build index 1; on
 * Android, holding the Escape (back) key also loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GameOneScript : MonoBehaviour
{
    
    public void SaveData()
    {
            GameSceneData.GetInstance();
            SceneManager.LoadScene(1);
    }

    void Update(){      
            if(Application.platform == RuntimePlatform.Android 
            && Input.GetKey(KeyCode.Escape)){
                    SceneManager.LoadScene(1);
            }
    }
}
