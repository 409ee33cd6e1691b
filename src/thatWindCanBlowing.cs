/*
 * While a collider stays in this trigger, pushes its Rigidbody2D with forceDir, turned into world
 * space by this object's rotation.
 */
using UnityEngine;

public class thatWindCanBlowing : MonoBehaviour
{
    public Vector3 forceDir = new Vector3(0f, 10f, 0f);
    
    private void OnTriggerEnter2D(Collider2D umbr)
    {
    }
    private void OnTriggerStay2D(Collider2D umbr)
    {
        umbr.GetComponent<Rigidbody2D>().AddForce(transform.TransformDirection(forceDir));
    }
}
