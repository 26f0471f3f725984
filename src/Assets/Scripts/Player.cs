/*
 * Moves a Rigidbody2D sideways by device tilt: Update samples the accelerometer x, FixedUpdate
 * turns it into horizontal velocity, and LateUpdate flips the x scale to face the movement
 * direction.
 */
using UnityEngine;

public class memoScript : MonoBehaviour
{
    public float moveSpeed = 5f;
    bool facingRight = true;
    float dirX;
    Rigidbody2D rb;

    Vector3 localScale;

   
    // Start is called before the first frame update
    void Start()
    {
        localScale = transform.localScale;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        dirX = Input.acceleration.x;
    }
     void FixedUpdate()
    {
        // Vertical velocity is forced to 0 every physics step; a tilt of 0.5 with moveSpeed 5
        // gives (2.5, 0).
        rb.velocity = new Vector2(dirX *moveSpeed, 0f);
    }

    void LateUpdate()
    {
        CheckWhereToFace();
    }

    void CheckWhereToFace()
    {
        if(dirX > 0)
            facingRight = true;
        else if(dirX < 0)
            facingRight = false;
        if(((facingRight) &&(localScale.x < 0)) || ((!facingRight) && (localScale.x > 0)))
            localScale.x *= -1;

        transform.localScale = localScale;
    }


}
