/*
 * Walks the object back and forth along x and tells gameManager of a Player contact, which
 * gameManager counts as a win only if the hat was taken.
 */
using UnityEngine;

public class pedestrianControlUmbrellaGuy : MonoBehaviour
{
    public float speed = 1f;
    public bool leftOrRight = false;

    public float turnX = 10f;

    public GameObject manager;
    private gameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = manager.GetComponent<gameManager>();
        // Lowers speed by up to 0.3, so with the default 1 the pace is 0.7 to 1.
        speed -= Random.Range(0f, 0.3f);

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(speed, 0f, 0f) * Time.deltaTime);
        // Speed flips only while past a bound and still heading outward, so it cannot flip back on
        // the next frame.
        if ((transform.position.x < -turnX && speed < 0) || (transform.position.x > turnX && speed > 0))
        {
            speed = -speed;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gm.gameOverWin = true;
        }
    }
}
