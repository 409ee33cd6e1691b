using UnityEngine;

public class pedestrianControl : MonoBehaviour
{
    public float speed = 1f;
    public bool leftOrRight = false;

    public float despawnX = 10f;

    // Start is called before the first frame update
    void Start()
    {
        // Each pedestrian gets a slightly lower speed, between speed minus 0.3 and speed, so they
        // spread out.
        speed -= Random.Range(0f, 0.3f);

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(speed, 0f, 0f) * Time.deltaTime);
        // When leftOrRight is false the pedestrian is expected to move toward negative x, so it is
        // removed past -despawnX.
        if (leftOrRight == false)
        {
            if (transform.position.x < -despawnX)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            if (transform.position.x > despawnX)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
