/*
 * Spawns obstacle prefabs at the spawner's z position with y set to 0. Each public Spawn call
 * schedules a single SpawnRandomObstacle through Invoke. The delay is drawn from the gap range of
 * the type spawned last. SpawnRandomObstacle rolls a weighted type, records it in prevObstType,
 * then instantiates one prefab of that type. Wall obstacles alternate between the left and right
 * walls.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnSystem : MonoBehaviour {

	[SerializeField] GameObject[] leftWallObstacles;
	[SerializeField] GameObject[] rightWallObstacles;
	[SerializeField] GameObject[] floatingObstacles;
	[SerializeField] GameObject[] movingObstacles;
	bool lastObstacleSide;
	[SerializeField] BoxCollider spawnerCollider;
	/// <summary>
	/// Index 0 holds the left walls and index 1 the right walls. These match lastObstacleSide false
	/// and true.
	/// </summary>
	List<GameObject[]> wallObstacles = new List<GameObject[]>();
	public List<GameObject> stuckObstacles = new List<GameObject>();
	public List<GameObject> obstacleCollection = new List<GameObject>();
	/// <summary>
	/// Each gap array is {min, max} in seconds, passed to float Random.Range, which includes both
	/// ends.
	/// </summary>
	public float[] wallSpawnGap = new float[] {0.8f, 1.1f};
	public float[] floatingSpawnGap = new float[] {1.1f, 1.4f};
	public float[] stuckSpawnGap = new float[] {1.1f, 1.4f};
	public float[] movingSpawnGap = new float[] {0.9f, 1.3f};
	public float[] collectionSpawnGap = new float[] {0.6f, 0.9f};

	public static SpawnSystem instance { get; private set; }

	private enum PreviousObstacleType { // Keeps track of the prevous type so we can space them out a bit
		wall, floating, stuck, moving, collection
	}
	/// <summary>
	/// This starts at wall, the enum default, so the first Spawn uses wallSpawnGap.
	/// </summary>
	PreviousObstacleType prevObstType;

	void Awake () {

		instance = this;

		if (CurrentLevelInfo.instance.levelName != "Survival") {
			spawnerCollider.enabled = false;
		}

		// Importantly, add the left to the 0 spot in the array and right to the 1 spot. More walls can be added.
		wallObstacles.Add(leftWallObstacles);
		wallObstacles.Add(rightWallObstacles);  

		// Only the starting side is random.
		lastObstacleSide = Random.Range(0, 2) == 0 ? false : true;

	}
		
    private void SpawnWallObstacle() {
        
		// The side alternates on every wall spawn.
		int randomSide = lastObstacleSide == false ? 0 : 1;
		// One index from the left array's length is used for both sides. The right array therefore
		// needs at least as many entries.
		int randomObj = Random.Range(0, leftWallObstacles.Length); // Both arrays are the same length.
		
		// The x position and rotation come from the prefab, and z comes from the spawner.
		Instantiate(wallObstacles[randomSide][randomObj], new Vector3(wallObstacles[randomSide][randomObj].transform.position.x, 0f, transform.position.z), wallObstacles[randomSide][randomObj].transform.rotation);

		lastObstacleSide = !lastObstacleSide;   // Switches sides for the next object.
        
    }

	private void SpawnFloatingObstacle() {
			
		int randomObj = Random.Range(0, floatingObstacles.Length);

		// The x position is drawn uniformly between -1.35 and 1.35.
		Instantiate(floatingObstacles[randomObj], new Vector3(Random.Range(-1.35f, 1.35f), 0f, transform.position.z), floatingObstacles[randomObj].transform.rotation);

	}

	private void SpawnStuckObstacle () {	
		
		// With an empty list, Random.Range returns 0 and the indexing throws.
		int randomObj = Random.Range(0, stuckObstacles.Count);

		Instantiate(stuckObstacles[randomObj], new Vector3(stuckObstacles[randomObj].transform.position.x, 0f, transform.position.z), stuckObstacles[randomObj].transform.rotation);
		
	}

	private void SpawnMovingObstacle() {

		int randomObj = Random.Range(0, movingObstacles.Length);
		Instantiate(movingObstacles[randomObj], new Vector3(movingObstacles[randomObj].transform.position.x, 0f, transform.position.z), movingObstacles[randomObj].transform.rotation);
		
	}

	private void SpawnObstacleCollection() {
		
		int randomObj = Random.Range(0, obstacleCollection.Count);
		Instantiate(obstacleCollection[randomObj], new Vector3(obstacleCollection[randomObj].transform.position.x, 0f, transform.position.z), obstacleCollection[randomObj].transform.rotation);

	}

	public void Spawn() {
		switch (prevObstType) {

		case PreviousObstacleType.wall:

			// After a wall, the next obstacle comes 0.8 to 1.1 s later.
			Invoke("SpawnRandomObstacle", Random.Range(wallSpawnGap[0], wallSpawnGap[1]));
			break;

		case PreviousObstacleType.floating:

			Invoke("SpawnRandomObstacle", Random.Range(floatingSpawnGap[0], floatingSpawnGap[1]));
			break;

		case PreviousObstacleType.stuck:

			Invoke("SpawnRandomObstacle", Random.Range(stuckSpawnGap[0], stuckSpawnGap[1]));
			break;
		
		case PreviousObstacleType.moving:

			Invoke("SpawnRandomObstacle", Random.Range(movingSpawnGap[0], movingSpawnGap[1]));
			break;

		case PreviousObstacleType.collection:

			Invoke("SpawnRandomObstacle", Random.Range(collectionSpawnGap[0], collectionSpawnGap[1]));
			break;
		
		}
	}

	void SpawnRandomObstacle() {

		// The integer Random.Range excludes 115, so results run from 0 to 114. Wall, floating and
		// stuck get 25 values each, about 21.7% apiece. Moving gets 26 values (75–100), about
		// 22.6%. Collection gets 14 values (101–114), about 12.2%.
		int randomChance = Random.Range(0, 115);

		// If-else section determines which pf the obstacles spawn types to use
		if (randomChance >= 0 && randomChance <= 24) {
			// The type is recorded before spawning, so the next Spawn call picks the matching gap.
			prevObstType = PreviousObstacleType.wall;	// Set the previous obstacle type so we space them out when spawning
		}
		else if (randomChance >= 25 && randomChance <= 49) {
			prevObstType = PreviousObstacleType.floating;
		}
		else if (randomChance >= 50 && randomChance <= 74) {
			prevObstType = PreviousObstacleType.stuck;
		}
		else if (randomChance >= 75 && randomChance <= 100) {
			prevObstType = PreviousObstacleType.moving;
		}
		else {
			prevObstType = PreviousObstacleType.collection;
		}

		/*
		 * Switch statement to find which type of obstacle to spawn after the if-else
		 */
		switch (prevObstType) {

		case PreviousObstacleType.wall:

			SpawnWallObstacle();
			break;

		case PreviousObstacleType.floating:
			
			SpawnFloatingObstacle();
			break;

		case PreviousObstacleType.stuck:
			
			SpawnStuckObstacle();
			break;

		case PreviousObstacleType.moving:

			SpawnMovingObstacle();
			break;

		case PreviousObstacleType.collection:

			SpawnObstacleCollection();
			break;

		}
	}
}
