/*
 * On Awake, starts a coroutine that shows countdownTime, waits one second and decrements it until
 * zero, then shows "Start!" for a second and hides the display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CountScript : MonoBehaviour
{
    public int countdownTime;
    public Text countdownDisplay;

    void Awake()
    {
        StartCoroutine(CountdownToStart());
    }

    IEnumerator CountdownToStart()
    {
        while (countdownTime > 0)
        {
            countdownDisplay.text = countdownTime.ToString();
            yield return new WaitForSeconds(1f);

            countdownTime--;
            
        }

        countdownDisplay.text = "Start!";

        yield return new WaitForSeconds(1f);
        countdownDisplay.gameObject.SetActive(false);
    }
}
