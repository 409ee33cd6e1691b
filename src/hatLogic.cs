/*
 * When a Player-tagged collider enters, shows that collider's first child and hides the hat, which
 * gameManager reads as the hat being taken.
 */
using UnityEngine;

public class hatLogic : MonoBehaviour
{

    public GameObject manager;
    private gameManager gm;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
                collision.transform.GetChild(0).gameObject.SetActive(true);
                this.gameObject.SetActive(false);
        }
    }


}
