/*
 * Counts a timer down from mainTimer each frame, shown with two decimals in uiText, and clears the
 * text after it drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownScript : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Text uiText;
    [SerializeField] private int mainTimer;
    private float timer;
    bool canCount = true;
    private bool doOnce = false;
    // Start is called before the first frame update
    void Start()
    {
        timer = mainTimer;
    }

    // Update is called once per frame
    void Update()
    {
        if(timer >= 0f && canCount == true)
        {
            timer -= Time.deltaTime;
            uiText.text = timer.ToString("F");
        }
        else if(timer <= 0f && doOnce == false)
        {
            // After the reset to 0, canCount blocks the first branch and doOnce blocks this one.
            canCount = false;
            doOnce = true;
            uiText.text = "";
            timer = 0f;
        }
    }
}
