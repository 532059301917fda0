/*
 * Spawns a guide object above this iceberg at intervals of 5.0 to 7.9 seconds, placed at one of
 * two x positions picked by ChooseSide. Start caches the screen edges in world space and the first
 * interval. Update then advances a timer until the interval ends and spawns a guide only once no
 * earlier one exists. After each spawn the timer resets and a new interval is rolled. The whole
 * cycle pauses while firstStep is set.
 */
using UnityEngine;

public class IceBergMovement : MonoBehaviour
{

    public float speedController;
    public bool firstStep;
    public bool right;
    public bool left;
	public GameObject guide;
    private GameObject currentGuide;
	private EnvironmentController control;
	private float snowRespawnPos;
	private float currentspeed;
	private bool reachPos;
	private GameObject currentBall;
	private GameObject currentFish;
	private float timer;
	private float timeLimit;
    private Vector3 fishPos;
    private int rand;
	private int randtime;

    private Camera camera;
    private bool generated;
    private Vector3 leftEdge;
    private Vector3 rightEdge;

	// Use this for initialization
	void Start () {
        camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // Screen corners are converted to world space once, so the guide x positions follow the
        // camera as it was at start.
        leftEdge = camera.ScreenToWorldPoint(new Vector3(0, Screen.width, 1));
        rightEdge = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.width, 1));
		control = GameObject.Find ("EnvironmentController").GetComponent<EnvironmentController> ();
        // The integer Range excludes 80, so randtime is 50 to 79 and the interval below is 5.0 to
        // 7.9 seconds.
        randtime = Random.Range(50, 80);
        timeLimit = randtime / 10f;

	}
    /// <summary>
    /// Picks the guide's x. With right set it is -0.8 or just inside the right edge; with left it is
    /// 0.8 or just inside the left edge; otherwise one of the two edges. Each choice is 50/50.
    /// </summary>
    void ChooseSide()
    {

        if (right)
        {
            if (Random.Range(0, 2) == 1)
            {
                snowRespawnPos = -0.8f;
            }
            else
            {
                snowRespawnPos = rightEdge.x - 0.1f;
            }
        }
        else if (left)
        {
            if (Random.Range(0, 2) == 1)
            {
                snowRespawnPos = 0.8f;
            }
            else
            {
                snowRespawnPos = leftEdge.x + 0.5f;
            }
        }
        else
        {
            if (Random.Range(0, 2) == 1)
            {
                snowRespawnPos = rightEdge.x - 0.1f;
            }
            else
            {
                snowRespawnPos = leftEdge.x + 0.5f;
            }
        }
    }
	// Update is called once per frame
	void Update () {


        // Once the timer passes the limit it is no longer advanced, so a guide that still exists
        // delays the next spawn until it is gone.
        if (!firstStep)
        {
            if (timer < timeLimit)
            {
				Timer();
			}
            else if(currentGuide == null)
            {
                ChooseSide();
				if(snowRespawnPos > 0)
				{
                    currentGuide = Instantiate(guide, new Vector3(snowRespawnPos, gameObject.transform.position.y + 0.8f, 0), Quaternion.identity) as GameObject;
				}
				else
				{
                    currentGuide = Instantiate(guide, new Vector3(snowRespawnPos, gameObject.transform.position.y + 0.8f, 0), Quaternion.identity) as GameObject;
				}
                // The timer is at least timeLimit (5 or more) here, so this branch runs on every
                // spawn. For example, timer 6.02 gives a duration of 3.01.
                if (timer > 2) {
                    currentGuide.GetComponent<Guide>().duration = timer / 2;
                }
                // The guide is parented to the iceberg so it moves with it, and Guide also
                // receives the transform directly.
                currentGuide.transform.parent = gameObject.transform;
                currentGuide.GetComponent<Guide>().parent = gameObject.transform;
				// Reset only after a spawn, so the timer counts the next interval while the new
				// guide is alive.
				timer = 0;
				generated = true;
                randtime = Random.Range(50, 80);
                timeLimit = randtime / 10f;
            }
            
        }
	}
	void Timer () {
		timer += Time.deltaTime;
	}
}
