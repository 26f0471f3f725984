/*
 * Moves a game object to the point the player touches, one move per new touch. A touch that hits a
 * collider picks that object as player; a touch on empty space moves the object picked last.
 */
using UnityEngine;

public class MoveByTouch : MonoBehaviour
{

public GameObject red_boy;
public GameObject red_girl;
public GameObject blue_boy;
public GameObject blue_girl;
public GameObject player;

 void Update()
    {
        if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.touches[0].position), out hit))
            {
                if (hit.collider != null)
                {
                    player = hit.transform.gameObject;
                    changePosition(player);
                }
            }
            else{
                    changePosition(player);
            }
        }
    }

    void changePosition(GameObject player)
    {
        var touch = Input.GetTouch(0);
        var pos = Camera.main.ScreenToWorldPoint(touch.position);
        // Puts the object on the z = 0 plane, whatever depth the camera conversion returned.
        pos.z = 0f;
        player.transform.position = pos;
    }
}
