/*
 * Each frame with a touch, moves this object to the first touch's world position, flattened onto z
 * = 0.
 */
using UnityEngine;

public class MoveByTouchRed : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            var pos = Camera.main.ScreenToWorldPoint(touch.position);
            pos.z = 0f;
            transform.position = pos;
        }
    }
}
