/*
 * Shows the objective group for the saved level and counts progress toward that level's goal.
 * Start reads "Level" from PlayerPrefs and, for level n, activates child n-1 and caches that
 * child's own children. updateCount raises the count, and Update marks the goal achieved once the
 * count reaches levelTargetCount[n-1]. getNextObjective returns the first cached child that is
 * still active, or null.
 */
using UnityEngine;

public class TargetObjectives : MonoBehaviour {

    private int count;
    public int[] levelTargetCount = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
    private int currentLevel;

    private GameObject[] children;
    private int childrenCount;

    public bool isTargetAchieved;
    // Use this for initialization
    void Awake () {
        count = 0;
        isTargetAchieved = false;
    }

    private void Start()
    {
        // PlayerPrefs.GetInt gives 0 when the key is missing, and 0 matches no objective here.
        currentLevel = PlayerPrefs.GetInt("Level");
        Debug.Log("Current Level "+ currentLevel);

        if (currentLevel > 0 && currentLevel <= transform.childCount)
        {
            GameObject objective=null;
            objective=transform.GetChild(currentLevel-1).gameObject;
            objective.SetActive(true);
            childrenCount = objective.transform.childCount;
            children = new GameObject[childrenCount];
            for(int i=0;i<childrenCount;i++)
            {
                children[i]=objective.transform.GetChild(i).gameObject;
               
            }
        }
    }

    // Update is called once per frame
    void Update () {
        if (!isTargetAchieved && currentLevel > 0 && currentLevel <= levelTargetCount.Length)
        {
            // Example: on level 3 the goal is reached once count is 3.
            if (levelTargetCount[currentLevel - 1] <= count)
            {
                isTargetAchieved = true;
                Debug.Log("Target Achieved");
            }
        }
    }

    public void updateCount()
    {
        count++;
    }

    public Transform getNextObjective()
    {
        // If Start cached nothing, childrenCount is 0 and this returns null.
        for(int i = 0; i < childrenCount; i++)
        {
            if (children[i].activeSelf)
            {
                return children[i].transform;
            }
        }
        return null;
    }

}
