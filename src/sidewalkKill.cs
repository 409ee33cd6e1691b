/*
 * Sets gameManager's loss flag when a Player-tagged collider enters this trigger; the manager is
 * looked up in Start, so it must be assigned before then.
 */
using UnityEngine;

public class sidewalkKill : MonoBehaviour
{

    public GameObject manager;
    private gameManager gm;

    public GameObject gameOverText;

    // Start is called before the first frame update
    void Start()
    {
        gm = manager.GetComponent<gameManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gm.gameOverLoss = true;
        }
    }
}
