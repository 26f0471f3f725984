using UnityEngine;

public class ColorFiled : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

    }
}
