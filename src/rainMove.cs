/*
 * Moves a drop right and down each frame and wraps it: below y 0 it jumps up to y 60, and at x 20
 * or more back to x -20, with its other coordinates kept.
 */
using UnityEngine;

public class rainMove : MonoBehaviour
{
    public float ySpeed = 5f;
    public float xSpeed = 1f;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(xSpeed, -ySpeed, 0) * Time.deltaTime);

        if (transform.position.y <= 0)
        {
            transform.SetPositionAndRotation(new Vector3(transform.position.x, 60, transform.position.z), transform.rotation);
        }

        if (transform.position.x >= 20)
        {
            transform.SetPositionAndRotation(new Vector3(-20, transform.position.y, transform.position.z), transform.rotation);
        }
    }
}
