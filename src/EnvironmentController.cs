using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns platforms, clouds and background pieces for the selected environment. It moves them down
/// whenever moveDown is set.
/// </summary>
public class EnvironmentController : MonoBehaviour
{
    public List<GameObject> iceBergs = new List<GameObject> ();
    public List<GameObject> backGrounds = new List<GameObject> (); 
    public GameObject[] steps;
    public GameObject[] backGround;
    public GameObject[] cloud;
    public GameObject BG;
    public Sprite[] bGImages; 
    public bool moveDown=false;
    public float stepDistance;
    private int stepCount = 0; //used as a refference for how far the step is instance            
    private int rand;                   // for random step selection
    private float xPos;                 // to keep track of step position
    private Vector3 iceBergPos;         
    private GameObject currentStep;     // reference current step 
    public bool stepGenerated = false;  // if the step genertor is called
    public float limit;                   // spawn limit for objects   
    public GameObject snow;             // enviromental objects not connected with any spawn system
    public GameObject dust;             // parents for particle system
    private GameObject snowParent;
    private Vector3 lastCloudPos;       // keep track the position of the specific item
    public GameObject lastBack;         
    public GameObject lastCloud;        
    private int layerOrder = 0;         // layer order setter for the background and foreground as well as cloud and background
    public GeneralController control;   //refference to script to get ball spawn delay vars by the time             
    private int stepDirection =0;        // step position onX axis
    private int rowCount = 0;           // counts how many times step repeated
    private int rowIndex;               // index of the row
    public PlayerController controller; // the player refference to script to set the current environment setter
    public GameObject character;        // used to get normal indexes
    private bool included;              // if the current index is included in the normal environment
    private int enviromentIndex;        // this index set the environment id

    public float timer = 0f;            // timer used for measuring progress (*dirty*)
    private Vector3 stepPos;            //Just a Vector3 used to set the positions


    // Use this for initialization
    void Start()
    {
        GameController.control.Load ();
        included = false;
        // The saved environment is kept only if the character's environmentIndex list contains it.
        foreach (int index in character.GetComponent<PinguController>().environmentIndex)
        {
            if (index == GameController.control.currentEnvironmentIndex)
            {
                included = true;
            } 
        }
        if (!included)
        {
            if(character.GetComponent<PinguController>().environmentIndex.Length == 1)
            {
                GameController.control.currentEnvironmentIndex = character.GetComponent<PinguController>().environmentIndex[0];
            }
            else
            GameController.control.currentEnvironmentIndex = character.GetComponent<PinguController>().environmentIndex[Random.Range(0, character.GetComponent<PinguController>().environmentIndex.Length)];
        }
        // Saved so a substituted environment index persists.
        GameController.control.Save();
        print(GameController.control.currentEnvironmentIndex);
        // bGImages must have an entry for every environment index.
        BG.GetComponent<SpriteRenderer>().sprite = bGImages[GameController.control.currentEnvironmentIndex];
		// Index 2 gets snow, index 1 gets dust, and other indices get no particle effect.
		if (GameController.control.currentEnvironmentIndex == 2)
		{
			Instantiate(snow,snow.transform.position,snow.transform.rotation);
		}
		else if (GameController.control.currentEnvironmentIndex == 1)
		{
			Instantiate(dust,dust.transform.position,dust.transform.rotation);
		}

        // The first generated platform sits one stepDistance above steps[0].
        stepPos = new Vector3(steps[0].transform.position.x,steps[0].transform.position.y + stepDistance,steps[0].transform.position.z);

        xPos = stepPos.x;
        limit = control.ballTimeMax;
        IceBergRespawnerFirstTime(8);
    }

    // Update is called once per frame
    void Update()
    {
        EnvironmentGeneration();
        if (moveDown == true)
        {
            // StepGenerator clears stepGenerated, so each request yields exactly one step.
            if (stepGenerated == true)
            {
                StepGenerator(stepPos.y);
            }
            // Destroyed objects compare equal to null. They are removed before IceBergController
            // dereferences every entry.
            ClearNullElements(iceBergs); // clears the null elements from the list because they are still being looped
            IceBergController(iceBergs);
            EnvironmentControl();

            // Spawn delay shrinks by timeIcrease per move, floored at ballTimeMin.
            if (limit > control.ballTimeMin)
                limit -= control.timeIcrease;
            else limit = control.ballTimeMin;
        }

        if(GameController.control.gameStart)
        {
            timer += Time.deltaTime;
        }
    }


    //spawns and move up the icebergs to initial position
    void IceBergRespawnerFirstTime(int count)
    {

        // Each platform sits stepDistance above the last. With steps[0] at y 0 and a distance of
        // 2, eight platforms land at 2, 4 … 16.
        for (int i = 0; i < count; i++)
        {
            if (i < 2) // first spawns the start platform 
            {
                stepPos = new Vector3 (stepPos.x,stepPos.y,stepPos.z);
                int rand = Random.Range (0, steps.Length);
                // steps needs at least two entries; the start platforms always use steps[1].
                currentStep = Instantiate (steps [1], stepPos, Quaternion.identity) as GameObject;
                currentStep.GetComponent<StepBasic> ().first = true;
                iceBergs.Add (currentStep);
            } else // spawns icebergs the rest of the platform
            StepGenerator(stepPos.y);
            stepPos = new Vector3(xPos, stepPos.y + stepDistance, stepPos.z); // calculation for particap position on x axis while going to opposide side
            layerOrder = 0;
            stepCount++;
        }
    }

    void EnvironmentGeneration()
    {
        // cloud spawner
        if (lastCloud.transform.position.y < 8)
        {
            Vector3 cloudPos = new Vector3(Random.Range(-3f, 3f), lastCloud.transform.position.y + 1f, 0f);
            if (lastCloud)
            {
                lastCloud.collider2D.enabled = true;
                if (lastCloud.transform.position.x < -5f || lastCloud.transform.position.x > 5f)
                {
                    Destroy(lastCloud);
                }
            }
            lastCloud = Instantiate(cloud[Random.Range(0, cloud.Length)], cloudPos, Quaternion.identity) as GameObject;
            lastCloud.collider2D.enabled = false;
            // Random.Range(0, 3) yields 0, 1 or 2, so one cloud in three is mirrored.
            if (Random.Range(0, 3) == 1)
            {
                lastCloud.transform.localScale = new Vector3(-lastCloud.transform.localScale.x, lastCloud.transform.localScale.y, 1f);
            }

            backGrounds.Add(lastCloud);
        }

        // Background pieces go 2 units higher; one in three is turned 180° about Y.
        if (lastBack.transform.position.y < 9)
        {
            if (Random.Range(0, 3) == 1)
            {
                GetIndexOfBackGrounds();
                Vector3 currentPos = new Vector3(Random.Range(-3f, 3f), lastBack.transform.position.y + 2f, 0f);
                lastBack = Instantiate(backGround[rand], currentPos, Quaternion.identity) as GameObject;
                lastBack.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                backGrounds.Add(lastBack);
            }
            else
            {
                GetIndexOfBackGrounds();
                Vector3 currentPos = new Vector3(Random.Range(-3f, 3f), lastBack.transform.position.y + 2f, 0f);
                lastBack = Instantiate(backGround[rand], currentPos, Quaternion.identity) as GameObject;
                backGrounds.Add(lastBack);
            }
        }
    }

    /// <summary>
    /// Keeps drawing until a piece matches the current environment. At least one must match, or
    /// this never returns.
    /// </summary>
    void GetIndexOfBackGrounds()
    {
        for (int i = 0, repeat = 1; i < repeat; i++)
        {
            rand = Random.Range(0, backGround.Length);
            if (backGround[rand].GetComponent<BackGroundLooper>().environmentIndex == GameController.control.currentEnvironmentIndex)
            {
                return;
            }
            repeat++;
        }
    }

    void EnvironmentControl()
    {
        // Sets move on every live background and drops destroyed entries.
        for (int i = 0; i < backGrounds.Count; i++)
         {
            if (backGrounds[i] == null)
            {
                backGrounds.RemoveAt(i);
                i--;
            }
            else backGrounds[i].GetComponent<BackGroundLooper>().move = true;
        }
    }

    void StepGenerator(float yValue)
    {
        stepPos= new Vector3(stepPos.x,yValue,stepPos.z);
        int rand= Random.Range(0,steps.Length);
        // if the step is repeating more than 3 times it will shoose another step and subscribe it to currentb step
        if (rowIndex == rand) { rowCount++; }
        else if (rowIndex != rand) { rowCount = 0; }
        // rowCount counts repeats after the first draw, so the fourth identical index in a row is
        // redrawn.
        if (rowCount >= 3)
        {
            rand = RedrawStep(rand);
            rowCount = 0;
        }
        currentStep = Instantiate(steps[rand], stepPos, steps[rand].transform.rotation) as GameObject;
        // run the floater script and change it's chooseSide attribute it "chooseSide" is activated
        // the if statement below is used to alternate between the platforms
        if (currentStep.GetComponent<FloatingStepGeneration>())
        {
            // Only floating steps are counted; every second one gets chooseSide.
            stepDirection++;
            if (stepDirection % 2 == 0)
            {
                currentStep.GetComponent<FloatingStepGeneration>().chooseSide = true;
            }
        }

        iceBergs.Add(currentStep);
        stepGenerated = false;
        rowIndex = rand;
    }

    /// <summary>
    /// Redraws until the index differs from rowIndex. With only one entry in steps this never ends.
    /// </summary>
    int RedrawStep(int step)
    {
        print("changed :"+ step);
        for (int i = 1, count = 0; count < i; count++)
        {
            if (rowIndex == step)
            {
                step = Random.Range(0, steps.Length);
                i++;
            }
        }
        print("changed1 :"+ step);
        return step;
    }



    /// <summary>
    /// Sets move on every step, then clears moveDown, so it runs once per moveDown request.
    /// </summary>
    void IceBergController(List<GameObject> list)
    {
        stepCount++;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].transform.position = new Vector3(list[i].transform.position.x, list[i].transform.position.y, list[i].transform.position.z);
            list[i].GetComponent<StepBasic>().move = true;

        }
        stepPos = new Vector3(xPos, stepPos.y, stepPos.z);// calculation for particap position on x axis while going to opposide side
        layerOrder = 0;
        moveDown = false;

    }

    public void ClearNullElements(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);
                // Steps back so the element shifted into slot i is checked too.
                i--;
            }
        }
    }
}
