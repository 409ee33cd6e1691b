using UnityEngine;

public class pedestrianSpawnControl : MonoBehaviour
{

    public GameObject pedestrianL;
    public GameObject pedestrianR;

    public int pedCount = 3;

    GameObject[] pedNum;

    float pedStartLocation = 10f;

    // Update is called once per frame
    void Update()
    {

        // Counts by tag, so spawned prefabs must carry pedestrian_L or pedestrian_R to be counted.
        pedNum = GameObject.FindGameObjectsWithTag("pedestrian_L");
        if (pedNum.Length < pedCount)
        {
            // fixedTime advances in fixed steps, so this is true on frames of the first step at or
            // past each multiple of 5 seconds.
            if (Time.fixedTime % 5 < Time.fixedDeltaTime)
            {
                // The loop runs pedCount minus current count times; with 3 wanted and 1 present it
                // spawns 2.
                for (int i = 0; i < pedCount - pedNum.Length; i++)
                {
                    Instantiate(pedestrianL, new Vector3(pedStartLocation, 1, 0), transform.rotation, transform);
                }
            }
        }

        pedNum = GameObject.FindGameObjectsWithTag("pedestrian_R");
        if (pedNum.Length < pedCount)
        {
            if (Time.fixedTime %5 < Time.fixedDeltaTime)
            {
                for (int i = 0; i < pedCount - pedNum.Length; i++)
                {
                    Instantiate(pedestrianR, new Vector3(-pedStartLocation, 1, 0), transform.rotation, transform);
                }
            }
        }


    }
}
