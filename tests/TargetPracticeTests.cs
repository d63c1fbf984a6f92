/*
 * Builds a target range by hand and shoots it with real raycasts. The range is a TargetManager
 * with four board prefabs, a hole effect, a floating score text, a hit counter and a 2D shot
 * label. GameConstants.levelNo is set before the scene loads and decides how many targets spawn,
 * where they go and how they move. Each shot's hit is passed to targetHit, then spawn positions,
 * motion, ring scoring, hit counts and objective completion are checked. The last tests cover
 * TargetObjectives, which reads the Level preference.
 */
using UnityEngine;
using Xunit;

public class TargetPracticeTests
{
	/// <summary>
	/// Set inside the scene callback and used once LoadScene has run it.
	/// </summary>
	TargetManager range;

	// Prefab types 0 and 2 are ring boards (face collider, centre child), 1 and 3 single boards.
	static GameObject Board(bool rings)
	{
		var board = new GameObject("Board");
		Target target = board.AddComponent<Target>();
		target.haveMutipleTarget = rings;
		// Each board gets its own new mesh; a hit must put this mesh into the hit face's
		// MeshFilter. The face is a flat 40 by 40 collider with a Centre child.
		target.hitMesh = new Mesh();
		var face = new GameObject("Face");
		face.transform.parent = board.transform;
		face.AddComponent<BoxCollider>().size = new Vector3(40, 40, 0);
		face.AddComponent<MeshFilter>();
		new GameObject("Centre").transform.parent = face.transform;
		return Engine.MakePrefab(board);
	}

	void Load(int level)
	{
		Play.Load(null);
		GameConstants.levelNo = level;
		Engine.AddScene("t", () =>
		{
			range = new GameObject("Range").AddComponent<TargetManager>();
			range.targets = new[] { Board(true), Board(false), Board(true), Board(false) };
			range.targetShotEffect = Engine.MakePrefab(new GameObject("Hole"));
			var score = new GameObject("Score");
			score.AddComponent<TextMesh>();
			score.AddComponent<TextAnimation>();
			range.scoreText = Engine.MakePrefab(score);
			range.targetHitText = new GameObject("Hits");
			range.targetHitText.AddComponent<TextMesh>();
			range.targetShot2dText = new GameObject("Shot2d");
			range.targetShot2dText.SetActive(false);
		});
		Engine.LoadScene("t");
		// One frame lets the manager spawn the targets as its children.
		Engine.RunFrames(1);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " is not " + actual);
	}

	Transform Spawned(int i) { return range.transform.GetChild(i); }

	string Hits() { return range.targetHitText.GetComponent<TextMesh>().text; }

	// Shoots along +z at the point dx to the right of target i's centre.
	RaycastHit Shoot(int i, float dx = 0)
	{
		// The shot starts 5 units in front of the target and travels along +z. The assertion fails
		// if the ray misses.
		Vector3 at = Spawned(i).position + new Vector3(dx, 0, -5);
		Assert.True(Physics.Raycast(new Ray(at, Vector3.forward), out RaycastHit hit));
		range.targetHit(hit);
		return hit;
	}

	[Fact]
	public void TargetsSpawnMoveScoreAndCompleteTheLevel()
	{
		Load(1);
		Assert.Equal(4, range.transform.childCount);
		Assert.Equal(new Vector3(156, -100.5f, 1715), Spawned(0).position);
		Assert.Equal(new Vector3(-60, -100.5f, 1920), Spawned(3).position);
		Assert.Equal("0/4", Hits());
		Engine.Run(1);
		// Target 3 moves from x = -60 to -40 in one second.
		Assert.Equal(-40, Spawned(3).position.x, 2);
		RaycastHit hit = Shoot(1, 7);
		Assert.True(range.targetShot2dText.activeSelf);
		// A hit shows the 2D shot label and puts the board's hitMesh on the face.
		Assert.Same(Spawned(1).GetComponent<Target>().hitMesh, hit.collider.GetComponent<MeshFilter>().mesh);
		TextMesh text = GameObject.Find("Score(Clone)").GetComponent<TextMesh>();
		Assert.Equal("+150", text.text);
		Engine.Run(1);
		Assert.Equal(hit.point.y + 100, text.transform.position.y, 1);
		Engine.Run(2.1f);
		// The score text rises 100 units in a second and has been destroyed 2.1 s later. Unity's
		// destroyed-object check makes the reference compare false.
		Assert.False(text);

		Shoot(0);
		Shoot(2);
		// An off-centre shot at target 3 does not count toward the hits. Only the shot at its
		// centre makes 4/4 and completes the objective.
		Shoot(3, 10);
		Assert.Equal("3/4", Hits());
		Assert.False(TargetManager.isObjectiveCompleted);
		Shoot(3);
		Assert.Equal("4/4", Hits());
		Assert.True(TargetManager.isObjectiveCompleted);
		Assert.True(Play.Printed("Level Completed"));
		// Total: 150 for target 1, 100 each for the centre hits on targets 0 and 2, and 2 plus 100
		// for target 3's two shots.
		Assert.Equal(150 + 100 + 100 + 2 + 100, range.getTotalScore());
	}

	[Fact]
	public void RingsPayTheirValueOnceThenOneAndNothingPast14_4()
	{
		Load(0);
		Engine.RunFrames(1);
		Target board = Spawned(0).GetComponent<Target>();
		// Pairs of distance right of centre and points paid. Ring values fall from 5 at 3 units to
		// 1 at 14, and 14.8 pays 0. A second shot at 3 pays 1 because that ring has already paid,
		// and a second centre hit pays 1 after the first paid 100.
		float[] at = { 3, 5, 7, 8.5f, 10, 12, 14, 14.8f, 3, 0, 0 };
		int[] pays = { 5, 4, 3, 2, 2, 1, 1, 0, 1, 100, 1 };
		for (int i = 0; i < at.Length; i++)
		{
			int before = board.getScore();
			Transform face = Shoot(0, at[i]).collider.transform;
			Assert.Equal(pays[i], board.getScore() - before);
			// Each hit adds a child text to the face showing "+" and the points, so the newest
			// child is checked.
			Assert.Equal("+" + pays[i], face.GetChild(face.childCount - 1).GetComponent<TextMesh>().text);
		}
		// Among the ring board's shots, only the centre hit counts toward the hits.
		Assert.Equal("1/3", Hits());
		Shoot(1);
		Shoot(1);
		// A single board pays 150 once and counts one hit, however often it is shot.
		Assert.Equal(150, Spawned(1).GetComponent<Target>().getScore());
		Assert.Equal("2/3", Hits());
	}

	[Fact]
	public void MovingTargetsTurnAfterOneSideDistanceAndStopWhenTheCentreIsHit()
	{
		Load(9);
		Vector3[] at = new Vector3[6];
		void OneSecond(int x2, int x3, int z3, int z4)
		{
			// Level 9 spawns at least six targets. Each second, target 0 stays put, target 2 moves
			// +20 in x, target 3 moves +20 in x and target 4 moves +20 in z.
			for (int i = 0; i < 6; i++) at[i] = Spawned(i).position;
			Engine.Run(1);
			Assert.Equal(at[0], Spawned(0).position);
			Near(at[2] + new Vector3(x2, 0, 0), Spawned(2).position);
			Near(at[3] + new Vector3(x3, 0, z3), Spawned(3).position);
			Near(at[4] + new Vector3(0, 0, z4), Spawned(4).position);
		}
		OneSecond(20, 20, 0, 20);
		Engine.Run(10);
		// Ten seconds later the directions have reversed, and target 3 now moves along -z.
		OneSecond(-20, 0, -20, -20);
		// Hitting target 2's centre stops it where it was, turned to 270 degrees about x.
		Shoot(2);
		Engine.Run(1);
		Near(at[2] + new Vector3(-20, 0, 0), Spawned(2).position);
		Assert.Equal(270, Spawned(2).eulerAngles.x, 1);
	}

	// Four levels of three objectives each, every level hidden.
	static TargetObjectives Objectives(int level)
	{
		Play.Load(null);
		// The Level preference is saved before the scene loads, so TargetObjectives reads it on
		// start.
		PlayerPrefs.SetInt("Level", level);
		TargetObjectives objectives = null;
		Engine.AddScene("t", () =>
		{
			objectives = new GameObject("Objectives").AddComponent<TargetObjectives>();
			for (int l = 1; l <= 4; l++)
			{
				var set = new GameObject("Level " + l);
				set.transform.parent = objectives.transform;
				set.SetActive(false);
				for (int i = 1; i <= 3; i++) new GameObject(l + "." + i).transform.parent = set.transform;
			}
		});
		Engine.LoadScene("t");
		Engine.RunFrames(1);
		return objectives;
	}

	[Fact]
	public void TheLevelsObjectivesShowAndCountToItsTarget()
	{
		TargetObjectives objectives = Objectives(3);
		Transform set = objectives.transform.GetChild(2);
		// Level 3 shows only the third set, child index 2.
		Assert.True(set.gameObject.activeSelf);
		Assert.False(objectives.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(objectives.transform.GetChild(3).gameObject.activeSelf);
		// The target is achieved on the third updateCount, one per objective, once a frame has
		// run.
		objectives.updateCount();
		objectives.updateCount();
		Engine.RunFrames(1);
		Assert.False(objectives.isTargetAchieved);
		objectives.updateCount();
		Engine.RunFrames(1);
		Assert.True(objectives.isTargetAchieved);
		// getNextObjective returns the first active objective in the set, or null once all are
		// hidden.
		Assert.Equal("3.1", objectives.getNextObjective().name);
		set.GetChild(0).gameObject.SetActive(false);
		Assert.Equal("3.2", objectives.getNextObjective().name);
		set.GetChild(1).gameObject.SetActive(false);
		set.GetChild(2).gameObject.SetActive(false);
		Assert.Null(objectives.getNextObjective());
	}

	[Fact]
	public void ALevelOutsideTheObjectivesShowsNone()
	{
		foreach (int level in new[] { 0, 5 })
		{
			// Levels 0 and 5 fall outside the four sets. No set is shown, there is no next
			// objective and nothing prints "Exception".
			TargetObjectives objectives = Objectives(level);
			for (int i = 0; i < 4; i++) Assert.False(objectives.transform.GetChild(i).gameObject.activeSelf);
			Assert.Null(objectives.getNextObjective());
			Assert.False(Play.Printed("Exception"));
		}
	}
}
