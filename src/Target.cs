/*
 * Moves one shootable target and scores shots on it. Start finds the TargetManager on the parent
 * object, takes its hit-effect prefab and builds the ring tables, and Update then moves the target
 * each frame according to movementType. TargetManager.targetHit passes each raycast hit to
 * hitTarget, which picks a ring from the distance to the centre, adds and shows the points, and
 * returns true only for the hit that first takes the centre. The per-ring hit flags are shared by
 * calculateScore, checkIfSpecificTargetHit and the manager's level-complete check.
 */
using UnityEngine;

public class Target : MonoBehaviour {

    private TargetManager tManager;
    /// <summary>
    /// Once true, hitTarget returns false at once; it is set when a single-ring target is hit.
    /// </summary>
    private bool isAlreadyHit;
    /// <summary>
    /// Running total of points on this target, read by TargetManager.getTotalScore.
    /// </summary>
    private int score;
    private GameObject targetShotEffect;

    /// <summary>
    /// True gives eight scoring rings, false gives one ring hit as a whole.
    /// </summary>
    public bool haveMutipleTarget;

    public Mesh hitMesh;

    private int[] multiTargetScores;
    public float movementSpeed;
    public float oneSideDistance = 200f; // distance to move on one side before shifting it

    /// <summary>
    /// Index into pathMovement, or into the square order for SquareMovement; it changes each time a
    /// leg of oneSideDistance is finished.
    /// </summary>
    private int currentDirection;
    /// <summary>
    /// Start point of the current leg; distance from it decides when to turn.
    /// </summary>
    private Vector3 lastPosition;
    public MovementType movementType;
    private enum pathMovement {right,left,forward,backward};

    private bool[] multiTargetHits;

    // Use this for initialization
    void Start () {

        // Needs a TargetManager on the parent, which TargetManager.Start ensures by parenting each
        // instance under itself.
        tManager = transform.parent.gameObject.GetComponent<TargetManager>();
        targetShotEffect = tManager.targetShotEffect;
        lastPosition = transform.position;
        currentDirection = 0;
        setTargets();
	}
	
	// Update is called once per frame
	void Update () {

        moveTarget();					
	}

    public enum MovementType { Static, SideWays, ForwardBackward, SquareMovement,frisbeeMovement}
    public virtual void targetHit()
    {
        Debug.Log("Target");
    }

    public void moveTarget()
    {
        switch (movementType)
        {
            case MovementType.Static:
                return;
            case MovementType.SideWays:
                moveSideWays();
                break;
            case MovementType.ForwardBackward:
                moveForwardBackward();
                break;
            case MovementType.SquareMovement:
                moveInSquare();
                break;
            case MovementType.frisbeeMovement:
                moveFrisbeeSideWays();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Alternates currentDirection 0,1,0,… (right, left); after moving more than oneSideDistance
    /// from lastPosition, the leg restarts from here and the direction flips.
    /// </summary>
    private void moveSideWays()
    {
        if(Vector3.Distance(lastPosition, transform.position) > oneSideDistance)
        {
            lastPosition = transform.position;  
            currentDirection = (currentDirection+1) %2 ;
        }
        Vector3 newDirection = Vector3.right;
        switch (currentDirection)
        {
            case (int)pathMovement.right: newDirection = Vector3.right; break;           
            case (int)pathMovement.left: newDirection = - Vector3.right; break;           
        }
        // Translate uses local axes by default, so the target moves movementSpeed units per second
        // along its own right axis.
        transform.Translate(newDirection * Time.deltaTime * movementSpeed);
    }

    /// <summary>
    /// currentDirection starts at 0, which matches neither case, so the first leg uses the default
    /// forward; then (0+1)%2+2 = 3 (backward), (3+1)%2+2 = 2 (forward), and so on.
    /// </summary>
    private void moveForwardBackward()
    {
        if (Vector3.Distance(lastPosition, transform.position) > oneSideDistance)
        {
            lastPosition = transform.position;   
            currentDirection = (currentDirection+1) % 2 + 2;           
        }
        Vector3 newDirection = Vector3.forward;
        switch (currentDirection)
        {
            case (int)pathMovement.forward: newDirection = Vector3.forward; break;            
            case (int)pathMovement.backward: newDirection = - Vector3.forward; break;            
        }
        transform.Translate(newDirection * Time.deltaTime * movementSpeed);
    }

    private void moveInSquare()
    {
        int[] squareMovementorder = { 0, 3, 1, 2 };// right -> backward -> left -> forward
        if (Vector3.Distance(lastPosition, transform.position) > oneSideDistance)
        { 
            lastPosition = transform.position;
            // Cycles 0 to 3, each index picking a leg from squareMovementorder.
            currentDirection = (currentDirection+1) % 4;

        }

        Vector3 newDirection = Vector3.forward;
        switch (squareMovementorder[currentDirection])
        {
            case (int)pathMovement.right: newDirection = Vector3.right; break;
            case (int)pathMovement.left: newDirection = -Vector3.right; break;
            case (int)pathMovement.forward: newDirection = Vector3.forward; break;            
            case (int)pathMovement.backward: newDirection = -Vector3.forward; break;
        }
        transform.Translate(newDirection * Time.deltaTime * movementSpeed);
        
    }

    private void moveFrisbeeSideWays()
    {

    }

    // set multiple targets eaither  one target 
    private void  setTargets(  )
    {
        
        // Index 0 is the centre worth 100; the outer rings give 5 down to 1 on their first hit.
        if (haveMutipleTarget)
        {
            multiTargetScores = new int[] { 100, 5, 4, 3, 2, 2, 1, 1 };
            multiTargetHits = new bool[8];     
                 
        }
        else
        {
            multiTargetScores =  new int[] { 100};
            multiTargetHits = new bool[1];
            
        }
        for(int i=0;i<multiTargetHits.Length;i++)
        {
            multiTargetHits[i] = false;
        }
    }

    // check whether target is hit 
    private void checkTargetHit()
    {
        int countHit = 0;
        for (int i = 0; i < multiTargetHits.Length; i++)
        {
            if (multiTargetHits[i])
            {
                countHit++;                    
            }
        }

        if (countHit >= multiTargetHits.Length)
        {
            isAlreadyHit = true;
        }
    }
    public bool hitTarget(RaycastHit hit)
    {
        if (isAlreadyHit)
        {
            return false;
        }
        // A single-ring target gives a fixed 150 on its first hit and ignores the ring table.
        if (!haveMutipleTarget)
        {
            if (!multiTargetHits[0])
            {
                tManager.targetShot2dText.SetActive(true);
                transform.GetChild(0).GetComponent<MeshFilter>().mesh = hitMesh;
                  multiTargetHits[0] = true;
                score += 150;
                isAlreadyHit = true;
                // The floating score is parented to the hit collider so it moves with the target.
                GameObject scoreTemp = Instantiate(tManager.scoreText) as GameObject;
                scoreTemp.transform.position = hit.point;
                scoreTemp.transform.parent = hit.collider.transform;
                scoreTemp.GetComponent<TextAnimation>().showScore(150);
                return true;
            }
            return false;
            
        }

        // variable to check target hit
        bool targetShot = false;

        // score is based on distance
        int scoreGet = 0;

        // The centre is taken as the first child of the hit collider; ring distance is measured
        // from its position.
        GameObject mainTarget = hit.collider.transform.GetChild(0).gameObject;

        float distance = Vector3.Distance(hit.point, mainTarget.transform.position);
        // The hit effect is spawned for every multi-ring shot, even one outside all rings.
        GameObject tempH = Instantiate(targetShotEffect) as GameObject;
        tempH.transform.position = hit.point;
        tempH.transform.parent = hit.collider.transform;
        // Ring bands by distance: for example, 4.0 fails < 3.8 but passes < 5.4, giving ring 2,
        // worth 4 on the first hit and 1 afterwards; at 14.4 or more scoreGet stays 0 and "+0" is
        // shown.
        if (distance < 1.88)
        {
            if (!multiTargetHits[0])
            {
                tManager.targetShot2dText.SetActive(true);
                targetShot = true;
                // The first centre hit stops movement and tips the target back 90 degrees about x
                // over 0.8 seconds.
                movementType = MovementType.Static;
                iTween.RotateTo(gameObject, iTween.Hash("x", -90f, "time", 0.8f));
                transform.GetChild(0).tag = "Untagged";
            }           
           
            // This runs for repeat centre hits too; they return 1 point without setting
            // targetShot.
            scoreGet = calculateScore(0);
            
        }else if (distance < 3.8)
        {
            scoreGet = calculateScore(1);
            
        }else if (distance < 5.4)
        {
            scoreGet = calculateScore(2);
        }else if (distance < 7.4)
        {
            scoreGet = calculateScore(3);
        }else if (distance < 9.18)
        {
            scoreGet = calculateScore(4);
        }else if (distance < 11.0)
        {
            scoreGet = calculateScore(5);
        }else if (distance < 12.7)
        {
            scoreGet = calculateScore(6);
        }else if (distance < 14.4)
        {
            scoreGet = calculateScore(7);
        }

        score += scoreGet;
       GameObject temp = Instantiate(tManager.scoreText) as GameObject;
        temp.transform.position = hit.point;
        temp.transform.parent = hit.collider.transform;
        temp.GetComponent<TextAnimation>().showScore(scoreGet);

        if (targetShot)
        {
            return true;
        }
        return false;       


    }

    private void putShotEffectOnTarget(Vector3 position,Transform parent)
    {

    }


    /// <summary>
    /// The first hit on a ring marks it and returns its table value; every later hit on that ring
    /// returns 1.
    /// </summary>
    private int calculateScore(int index)
    {
        int score = 0;
        if (multiTargetHits[index])
        {
            score = 1;
        }
        else
        {
            multiTargetHits[index] = true;
            score = multiTargetScores[index];
        }
        return score;
    }

    /// <summary>
    /// True once the centre (or the only ring) has been hit; TargetManager counts these to decide
    /// level completion.
    /// </summary>
    public bool checkIfSpecificTargetHit()
    {
        if(multiTargetHits[0])
        {
            return true;
        }
        return false;
    }


    public int getScore()
    {
        return score;
    }

}
