/*
 * Builds the targets for the current level and tracks progress on them. Start calls setObjectives,
 * which picks a layout from GameConstants.levelNo, then instantiates one prefab per entry under
 * this object, places it at a local position and sets its speed and movement type. targetHit takes
 * a raycast hit, forwards it to the hit Target, updates the "hits/total" text and checks whether
 * every target's centre has been hit, which sets the static completion flag. getTotalScore sums
 * the per-target scores.
 */
using UnityEngine;

public class TargetManager : MonoBehaviour {

    /// <summary>
    /// Number of targets in the level; sizes the spawn loop and the denominator of the hit text.
    /// </summary>
    private int totalTargets;
    /// <summary>
    /// Prefabs indexed by the values in targetTypes; the layouts use values 0 to 3, so each must be
    /// a valid index here.
    /// </summary>
    public GameObject[] targets;
    public SoundManager sManager;
    public GameObject targetShotEffect;
    /// <summary>
    /// One movement type per target, in the same order as targetTypes and the position rows.
    /// </summary>
    Target.MovementType[] movementArray;
    // target type array
    int[] targetTypes;

    //target position arrays
    float[,] positions;

    // hit on target
    int totalHits;

    //target scores to hit
    int[] objectives;

    /// <summary>
    /// Static, so it is shared by every instance and keeps its value after this object is
    /// destroyed.
    /// </summary>
    public static bool isObjectiveCompleted = false;

    private GameObject[] generatedTargets;

    public GameObject targetHitText;
    /// <summary>
    /// Activated by Target when a centre or a single-ring target is first hit.
    /// </summary>
    public GameObject targetShot2dText;
    /// <summary>
    /// Prefab that Target instantiates at each hit point to show the points won.
    /// </summary>
    public GameObject scoreText;
    /// <summary>
    /// Counts targets whose centre has been hit; each Target returns true at most once, so it
    /// cannot exceed totalTargets.
    /// </summary>
    int shotHitsOnTarget;
	void Start ()
    {       
        
        // Must run before anything below, since it sets totalTargets and the three per-target
        // arrays.
        setObjectives();
        generatedTargets = new GameObject[totalTargets];

        for (int i = 0; i < totalTargets; i++)
        {

            
            // Example: on level 1 with i = 3, targetTypes[3] is 0, so targets[0] is placed at
            // (-60, -100.5, 1920) and moves SideWays.
            GameObject temp = Instantiate(targets[targetTypes[i]]) as GameObject;
            // The parent link is how each Target finds this manager in its own Start.
            temp.transform.parent = this.transform;
            temp.transform.localPosition = new Vector3(positions[i,0], positions[i, 1],positions[i,2] );
            // With identity local rotation, a target's local movement axes match this manager's
            // axes.
            temp.transform.localRotation = Quaternion.Euler(0, 0, 0);
            temp.SetActive(true);

            generatedTargets[i] = temp;
            // Speed 20 replaces the prefab value; with a oneSideDistance of 200, one leg lasts
            // about 10 seconds.
            generatedTargets[i].GetComponent<Target>().movementSpeed = 20;
            generatedTargets[i].GetComponent<Target>().movementType = movementArray[i];
            
        }
        shotHitsOnTarget = 0;
        // Starts the counter text as, for example, "0/3" on level 0.
        targetHitText.GetComponent<TextMesh>().text = shotHitsOnTarget + "/" + totalTargets;

    }

    /// <summary>
    /// Each case must keep totalTargets, the lengths of targetTypes and movementArray, and the row
    /// count of positions equal, because Start indexes all of them by the same i; the return value
    /// is always 0 and Start ignores it.
    /// </summary>
    private int setObjectives()
    {
        switch (GameConstants.levelNo)
        {
            case 0: {              
                    totalTargets = 3;
                    targetTypes = new int[] { 0, 1, 2 };
                    // The array elements default to the first enum member, so all three level-0
                    // targets are Static.
                    movementArray = new Target.MovementType[3];
                    positions = new float[,] { { -120, -100.5f, 1715 }, { 160, -100.5f, 1840 }, { 65, -100.5f, 1800 }}; }break;

            case 1: {                
                    totalTargets = 4;
                    targetTypes = new int[] { 0, 1, 2,0 };
                    // Level 1 keeps the three level-0 target types, placed differently, and adds a
                    // fourth target that moves sideways.
                    movementArray = new Target.MovementType[] {Target.MovementType.Static , Target.MovementType.Static, Target.MovementType.Static, Target.MovementType.SideWays } ;
                    positions = new float[,] { { 156, -100.5f, 1715 }, { -182, -100.5f, 1770 }, { -224, -100.5f, 1835 }, { -60,-100.5f,1920} }; }break;

            case 2: {               
                    totalTargets = 5;
                    targetTypes = new int[] { 0, 1, 2, 1, 2 };
                    movementArray = new Target.MovementType[] { Target.MovementType.Static, Target.MovementType.Static, Target.MovementType.Static, Target.MovementType.SideWays, Target.MovementType.SideWays };
                    positions = new float[,] { {156,-100.5f,1715},{-182, -100.5f,1770},{-224, -100.5f,1835}, { -120, -100.5f, 1800 }, { 50, -100.5f, 1920 } }; }break;

            case 3: { 
                   
                    totalTargets =2;
                    // From level 3 on, the layouts use target type 3.
                    targetTypes = new int[] { 3, 3 };
                  movementArray = new Target.MovementType[] {    Target.MovementType.Static, Target.MovementType.Static };
                    positions = new float[,] { { 140, -100.5f, 1451 }, { -50, -100.5f, 1690 }}; }break;

            case 4: {                
                    totalTargets = 4;
                    targetTypes = new int[] { 3, 3, 3 ,1 };
                    // Level 4: three type-3 targets and one type-1, none moving.
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                   Target.MovementType.Static

                    };
                    positions = new float[,] {
                    { 200,-100.5f,1400},
                    { -100, -100.5f, 1650 },
                    { 10,-100.5f,1250 },
                    { -200, -100.5f,1325}}; }break;

            case 5: {                
                    totalTargets = 5;
                    targetTypes = new int[] { 3, 3, 3,2,1 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                  Target.MovementType.SideWays,
                   Target.MovementType.ForwardBackward
                        };
                    positions = new float[,] {
                    { 180,-100.5f,1300},
                    { 250, -100.5f, 1325 },
                    { -100,-100.5f,1550 },
                    { -150, -100.5f,1400},
                    { 75, -100.5f,1500}}; }break;

            case 6: {              
                    totalTargets = 5;
                    targetTypes = new int[] {3,3,1,0,2 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.ForwardBackward,
                  Target.MovementType.SquareMovement,
                   Target.MovementType.Static
                        };
                    // Level 6 is the first to use SquareMovement, and its targets sit at smaller z
                    // values than earlier levels.
                    positions = new float[,] {                    
                    { 70, -100.5f, 500},                  
                    { -182, -100.5f, 1000 },
                        { 120, -100.5f, 1100 },
                        { -75, -100.5f, 660 },
                    { 50, -100.5f, 500 }
                    }; }break;

            case 7: {               
                    totalTargets = 6;
                    targetTypes = new int[] {3,3,3,3,1,2 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.ForwardBackward,
                  Target.MovementType.SideWays
                      
                        };
                    positions = new float[,] {                    
                    { 130, -100.5f, 500},
                    { -152, -100.5f, 1000 },
                        { 150, -100.5f, 1100 },
                     { -100, -100.5f, 660 },
                    { 20, -100.5f, 600 }
                     , { 100, -100.5f, 500 }}; }break;

            case 8: {                
                    // Level 8 places targets around z = 0, with negative z for the farthest rows.
                    totalTargets = 8;
                    targetTypes = new int[] {3,3,0,1,2,0,1,2 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.SideWays,
                    Target.MovementType.ForwardBackward,
                  Target.MovementType.SquareMovement
                     
                        };
                    positions = new float[,] {                    
                    { 500, -100.5f, -250},
                    { -350, -100.5f, -150 },
                        { 250, -100.5f, -100 },
                     { 150, -100.5f, 0 },
                    { 50, -100.5f, 100 }
                     , { -182, -100.5f, 200 },{ 70, -100.5f, 150 }, { -130, -100.5f, 500 }}; }break;

            case 9: {                  
                    totalTargets = 6;
                    targetTypes = new int[] {3,3,0,1,2,2 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.SideWays,
                    Target.MovementType.SquareMovement,
                    Target.MovementType.ForwardBackward,
                  Target.MovementType.SquareMovement
                        };
                    positions = new float[,] {                    
                    { 200, -100.5f, -250},
                    { -250, -100.5f, -150 },
                        { -150, -100.5f, -100 },
                     { 0, -100.5f, 100 },
                    { 50, -100.5f, 300 }                     
                     , { -100, -100.5f, 500 } }; }break;

            case 10: {                 
                    // Levels 10 and 11 have twelve targets each, and only the last three or four
                    // of them move.
                    totalTargets = 12;
                    targetTypes = new int[] {3,3,3,3,2,0,1,2,2,0,1,2 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.SideWays,
                      Target.MovementType.SideWays,
                       Target.MovementType.ForwardBackward,
                  Target.MovementType.SquareMovement
                        };
                    positions = new float[,] {                    
                    { 640, -100.5f, -900},
                    { -350, -100.5f, 400 },
                        { 200, -100.5f, -600 },
                     { 150, -100.5f, -250 },
                    { 75, -100.5f, -100 }
                     , { 0, -100.5f, 0 },{ -60, -100.5f, 75 }, { -120, -100.5f, 150 },
                    {120,-100.5f,250 },{-182,-100.5f,-800 },{260,-100.5f,500 },{-130,-100.5f,600 } }; }break;

            case 11: {                 
                    totalTargets = 12;
                    targetTypes = new int[] {3,3,3,3,3,0,1,2,2,0,1,2 };
                    movementArray = new Target.MovementType[] {
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                    Target.MovementType.Static,
                      Target.MovementType.SideWays,
                       Target.MovementType.ForwardBackward,
                  Target.MovementType.SquareMovement
                        };
                    positions = new float[,] {                    
                    { 640, -100.5f, -1500},
                    { -350, -100.5f, -100 },
                        { 200, -100.5f, -1200 },
                     { 150, -100.5f, -250 },
                    { 75, -100.5f, -1000 }
                     , { 0, -100.5f, -200 },{ -60, -100.5f, 0 }, { -120, -100.5f, 100 },
                    {130,-100.5f,500 },{-182,-100.5f,-1100 },{260,-100.5f,300 },{-130,-100.5f,1800} }; }break;

        }
        // For a level number outside 0 to 11 no field is set, so totalTargets stays 0 and Start
        // creates no targets.
        return 0;
    }

    public void targetHit(RaycastHit hit)
    {
        // The hit collider's parent must carry the Target component; the counter advances only
        // when hitTarget reports a first centre hit.
        if(hit.collider.transform.parent.gameObject.GetComponent<Target>().hitTarget(hit))
        {
            shotHitsOnTarget++;
        }
        targetHitText.GetComponent<TextMesh>().text = shotHitsOnTarget + "/" + totalTargets;
        // Runs after every hit, including outer-ring hits that do not change the counter.
        checkLevelComplete();
    }
    /// <summary>
    /// Sums the running score of every spawned target.
    /// </summary>
    public int getTotalScore()
    {
        int totalScore = 0;
        for (int i = 0; i < generatedTargets.Length; i++)
        {
            totalScore += generatedTargets[i].GetComponent<Target>().getScore();
        }
        return totalScore;
    }

    /// <summary>
    /// Example: on level 2 with five targets, the fifth centre hit makes countHit 5, which is at
    /// least 5, so the flag is set; with no targets spawned, 0 ≥ 0 sets it on the first call.
    /// </summary>
    private void checkLevelComplete()
    {
        int countHit = 0;
        for (int i = 0; i < generatedTargets.Length; i++)
        {
            if (generatedTargets[i].GetComponent<Target>().checkIfSpecificTargetHit())
            {
                countHit++;
            }
        }

        if(countHit >= generatedTargets.Length)
        {
            Debug.Log("Level Completed");
            isObjectiveCompleted = true;
        }

    }
}
