/*
 * Turns the object each frame to face the mouse cursor, easing toward it at a rate set by speed.
 */
using UnityEngine;

public class Rotating : MonoBehaviour
{
    public int speed;
    

    void Update() 
    {
        Vector2 facing = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        // Aims the local up axis at the cursor: facing (1, 0) gives Atan2 = 90°, negated to -90°,
        // which turns up to the right.
        Quaternion playerRotation = Quaternion.AngleAxis(Mathf.Atan2(facing.x, facing.y) * -Mathf.Rad2Deg, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, playerRotation, speed * Time.deltaTime);
    }
}
