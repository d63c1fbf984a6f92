/*
 * Drives a three-car train along per-level waypoint routes. Awake reads GameConstants.levelNo to
 * pick the start and stop nodes, the spawn pose and the player placement, then seeds the engine
 * and both bogies with the start node. Each frame, Update pushes one shared speed and turn speed
 * to all three Way_Points. Once the engine's node reaches the level's stop index, it calls timesUp
 * on the joystick controller. Stop-point entries and a wait coroutine hold per-level pause
 * settings.
 */
using UnityEngine;
using System.Collections;

public class TrainController : MonoBehaviour
{

	public Way_Points engineWayPoint;
	public Way_Points bogie1WayPoint;
	public Way_Points bogie2WayPoint;

	public float speed;
	public float turnSpeed;
	/// <summary>
	/// Cruising speed, copied from the inspector value of speed in Awake. Update restores speed
	/// from it whenever isStoped is false.
	/// </summary>
	private float maxSpeed;


	public bool isStoped;

	public int nodeIndex;
	public int startNodeIndex;

	public JoyStickFPSController joyStickFpsController;
	public GameObject playerPosition;
	public GameObject lastBogie;

	private bool isWaiting;

	/// <summary>
	/// Per-level pause entry: the node to halt at, how long to wait, and whether the entry has been
	/// used or is the final one.
	/// </summary>
	private struct WayPointsStop
	{
		public int index;
		public float waitTime;
		public bool isVisited;
		public bool isLast;
		public int speed;
	}

	private WayPointsStop[] stopPoints;

	public Transform[] startLocations;
	private int[] startIndexes;
	private int[] stopIndexes;
	/// <summary>
	/// Position in stopPoints that checkNodeStatus tests. Awake resets it to 0 so the first entry
	/// is checked first.
	/// </summary>
	int currentWayPointArrayIndex;

	// Use this for initialization
	void Awake ()
	{
		currentWayPointArrayIndex = 0;
		// Must run before the three assignments below, because it sets startNodeIndex for the
		// current level.
		setLevelParameters ();
		engineWayPoint.currentNodeIndex = startNodeIndex;
		bogie1WayPoint.currentNodeIndex = startNodeIndex;
		bogie2WayPoint.currentNodeIndex = startNodeIndex;
		// speed still holds the inspector value here, so that value becomes the resume speed after
		// a stop.
		maxSpeed = speed;
	}
	
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// Re-evaluated every frame, so toggling isStoped pauses or resumes the train on the next
		// frame.
		if (isStoped) {
			speed = 0;
		} else {
			speed = maxSpeed;
		}

		// All three cars receive identical values so they advance together.
		engineWayPoint.speed = speed;
		engineWayPoint.turnSpeed = turnSpeed;

		bogie1WayPoint.speed = speed;
		bogie1WayPoint.turnSpeed = turnSpeed;

		bogie2WayPoint.speed = speed;
		bogie2WayPoint.turnSpeed = turnSpeed;

		nodeIndex = engineWayPoint.currentNodeIndex;

		// Once the node is reached, this condition stays true, so timesUp is called on every later
		// frame. Example: level 2 starts at node 41 and triggers at node 82.
		if (nodeIndex >= stopIndexes [GameConstants.levelNo]) {
			joyStickFpsController.timesUp ();
		}
	}

	/// <summary>
	/// Clears isWaiting after the given number of seconds.
	/// </summary>
	IEnumerator trainShouldWait (float time)
	{
		yield return new WaitForSeconds (time);
		isWaiting = false;
	}

	/// <summary>
	/// Returns true only when node equals the current entry's index and that entry is not yet
	/// visited. It marks nothing itself.
	/// </summary>
	bool checkNodeStatus (int node)
	{
		if (stopPoints [currentWayPointArrayIndex].index != node) {
			return(false);
		}

		if (stopPoints [currentWayPointArrayIndex].isVisited) {
			return(false);
		}
		return(true);
	}



	void setLevelParameters ()
	{
		// Both tables are indexed by level number and have ten entries, so levelNo must be 0–9
		// here. Level 6, for example, runs from node 162 to 220.
		startIndexes = new int[]{ 0, 0, 41, 41, 124, 44, 162, 271, 0, 41 };
		stopIndexes = new int[]{ 80, 80, 82, 82, 162, 82, 220, 360, 41, 82 };

		// Only levels 0 and 2 get distinct stop nodes. Every other case uses node 0 with a
		// 60-second wait for both entries.
		switch (GameConstants.levelNo) {
		case 0:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 8;
			stopPoints [0].waitTime = 10f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 38;
			stopPoints [1].waitTime = 10f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 1:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 2:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 100;
			stopPoints [0].waitTime = 10f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 200;
			stopPoints [1].waitTime = 10f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 3:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 5:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 4:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 6:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 7:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 8:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 9:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;

		case 10:
			stopPoints = new WayPointsStop[2];  
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;


		default:
			stopPoints = new WayPointsStop[2];      
			stopPoints [0].index = 0;
			stopPoints [0].waitTime = 60f;
			stopPoints [0].isLast = false;
			stopPoints [0].isVisited = false;

			stopPoints [1].index = 0;
			stopPoints [1].waitTime = 60f;
			stopPoints [1].isLast = true;
			stopPoints [1].isVisited = false;
			break;
		}

		// startLocations needs an entry for every level number used, and the train's position and
		// rotation are copied from it.
		startNodeIndex = startIndexes [GameConstants.levelNo];
		this.gameObject.transform.position = startLocations [GameConstants.levelNo].position;
		this.gameObject.transform.rotation = startLocations [GameConstants.levelNo].rotation;

		// On level 5 the player is re-parented to the last bogie, raised 3.8 units and turned 180°
		// about Y. Otherwise it is reset to its current parent's origin.
		if (GameConstants.levelNo == 5) {
			 
			playerPosition.transform.parent = lastBogie.transform;
			playerPosition.transform.localPosition = new Vector3(0,3.8f,0);
			playerPosition.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		} else {
			playerPosition.transform.localPosition = Vector3.zero;
			playerPosition.transform.localRotation = Quaternion.Euler(Vector3.zero);
		}

		// This is called with true for every level, then with false for levels 2, 3 and 4, so the
		// later call wins for those three.
		joyStickFpsController.hudCameraScript.hideWeaponSwitchButton (true);

		if (GameConstants.levelNo == 2 || GameConstants.levelNo == 3 || GameConstants.levelNo == 4) {
			joyStickFpsController.hudCameraScript.hideWeaponSwitchButton (false);
		}

	}


}
