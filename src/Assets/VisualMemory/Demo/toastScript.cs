/*
 * Drives a menu scene that shows an Android toast on start and loads the game scenes from its
 * button handlers. On leaving, it hands the stored game results to the Android side before
 * quitting. Leaving happens through the Android Escape key in Update or through onBackClick. Both
 * call PassValue first so the data is sent before Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

    public class toastScript : MonoBehaviour {
    AndroidJavaObject communicationBridge;
    public string toastText="You are in second activity";
    float EscTime = 0f;
    public  Button submitButton;
    public  Button howtoplay;
    public  Button backButton;

        /// <summary>
        /// Plain holder of a name, age and height, each a get/set property over a private field.
        /// </summary>
        public  class Randvalue
        {
            private string name;
            private int age;
            private double height;


            public string Name
            {
                get { return name; }

                set { name = value; }
            }

            public int Age
            {
                get { return age; }

                set { age = value; }
            }


            public double Height
            {
                get { return height; }

                set { height = value; }
            }



        }



        public Randvalue randVal;


        void Start  () {
            showAndroidToast();
            
        }
  void Update(){
    if ( Application.platform == RuntimePlatform.Android &&
        Input.GetKey( KeyCode.Escape ))
        {
            PassValue();
            Application.Quit();
        }

  }
  private void PassValue(){ {
      // Creates an instance of the app's MainActivity class and gets the application context from
      // the UnityPlayer current activity; CallFromUnity later receives that context.
      AndroidJavaObject ajo =new AndroidJavaObject("com.lorvotec.braintrain.MainActivity") ; 
       AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
     AndroidJavaObject obj_Activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
     AndroidJavaObject context = obj_Activity.Call<AndroidJavaObject>("getApplicationContext");
     Debug.Log("Lets get the list value of game" +GameSceneData.GetInstance());
     // All recorded results are turned into one string by GameSceneData.ConvertToString and passed
     // to the Java method.
     var passedData =GameSceneData.ConvertToString();
     Debug.Log("Gameplayedtodayandpassingdata"+passedData);
     
    ajo.Call("CallFromUnity", context,passedData);
    }
     }
  public void howToPlay() {
        SceneManager.LoadScene("HowToPlayGame");
  }
    void showAndroidToast()
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastText);
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        // Calls the Java Toast.makeText with the LENGTH_LONG constant and the application context,
        // then shows the toast.
        toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, toast.GetStatic<int>("LENGTH_LONG")).Call("show");

    }

   public void submitButtonClick(){
              SceneManager.LoadScene("NumberMemory");


        }


  public void visualmemory(){
         
         SceneManager.LoadScene("VisualMemory");}

     public void corsiBlock(){
          
      SceneManager.LoadScene("corsiScene");}

    public void verbalMemory(){
            
      SceneManager.LoadScene("VerbalMemory");}

     public void OnTextCLick(){
        Debug.Log("Lets get the list value of game" +GameSceneData.GetInstance());
            
    }

    public void onBackClick(){
     PassValue();
 Application.Quit();
    }

}
