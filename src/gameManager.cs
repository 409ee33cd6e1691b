/*
 * Runs the win and loss state each frame from flags other scripts set: hatLogic hides the hat,
 * pedestrianControlUmbrellaGuy sets gameOverWin and sidewalkKill sets gameOverLoss. It shows the
 * matching text and the replay button and hides the umbrella. A replay request puts the scene back
 * to its start.
 */
using UnityEngine;

public class gameManager : MonoBehaviour
{
    public GameObject hat;
    public GameObject mainGuy;
    private pedestrianControlUmbrellaGuy guyLogic;
    private Rigidbody2D guyRb;
    public GameObject sidewalk;

    public GameObject umbrella;
    private Rigidbody2D umbrellaRb;

    public GameObject gameOverWinText;
    public GameObject gameOverLossText;
    public GameObject replayButton;

    public bool gameOverLoss = false;
    public bool gameOverWin = false;

    public bool umbrellaHasHat = false;

    bool replay = false;

    // Start is called before the first frame update
    void Start()
    {
        guyLogic = mainGuy.GetComponent<pedestrianControlUmbrellaGuy>();
        guyRb = mainGuy.GetComponent<Rigidbody2D>();
    }

    public void ButtonPressed()
    {
        replay = true;
    }

    // Update is called once per frame
    void Update()
    {

        // The hat being inactive is the only sign that it was taken, and umbrellaHasHat then stays
        // true until replay clears it.
        if (hat.activeSelf == false)
        {
            umbrellaHasHat = true;
        }

        // Touching the walker without the hat sets gameOverWin, but the next Update clears it in
        // the else branch, so it does not carry over to a later pickup.
        if (gameOverWin && umbrellaHasHat)
        {
            gameOverWinText.SetActive(true);
            umbrella.SetActive(false);
           mainGuy.transform.GetChild(0).gameObject.SetActive(true);
            mainGuy.transform.GetChild(1).gameObject.SetActive(true);
            replayButton.SetActive(true);
        }
        else { gameOverWin = false; }


        // Nothing here clears the loss flag, so the loss screen stays up until replay.
        if (gameOverLoss)
        {
            gameOverLossText.SetActive(true);
            umbrella.SetActive(false);
            replayButton.SetActive(true);
        }

        // ButtonPressed only raises this flag; the reset runs in the next Update and then lowers
        // it, once per press.
        if (replay)
        {
            gameOverWin = false;
            gameOverLoss = false;
            gameOverWinText.SetActive(false);
            gameOverLossText.SetActive(false);
            hat.SetActive(true);
            umbrellaHasHat = false;
            umbrella.SetActive(true);
            umbrella.transform.GetChild(0).gameObject.SetActive(false);
            umbrella.transform.SetPositionAndRotation(new Vector3(0, 10, -2), Quaternion.identity);
            mainGuy.transform.GetChild(0).gameObject.SetActive(false);
            mainGuy.transform.GetChild(1).gameObject.SetActive(false);
            replayButton.SetActive(false);
            replay = false;
        }
    }

}
