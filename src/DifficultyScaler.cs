using UnityEngine;

/// <summary>
/// Ramps difficulty over time: speeds up the line, narrows each obstacle spawn gap in turn, and
/// adds obstacle pools at 30 and 60 seconds.
/// </summary>
public class DifficultyScaler : MonoBehaviour
{
  private enum ObstacleTypes
  {
    Wall,
    Floating,
    Stuck,
    Moving,
    Collection
  }

  [SerializeField] private SpawnSystem spawnSystem;
  [SerializeField] private GameObject[] dTwoStuck;
  [SerializeField] private GameObject[] dTwoCollection;
  [SerializeField] private GameObject[] dThreeStuck;

  private ObstacleTypes lastAdjusted;
  private float minWallGap = 0.3f;
  private float minFloatingGap = 0.6f;
  private float minStuckGap = 0.6f;
  private float minMovingGap = 0.6f;
  private float minCollectionGap = 0.4f;
  private float adjustmentRate = 0.0075f;

  /// <summary>
  /// Calling Play more than once stacks the repeating calibration and adds stage obstacles again.
  /// </summary>
  public void Play()
  {
    //  Calibrate difficulty in small increments every half a second
    InvokeRepeating("Calibrate", 0, 0.5f);
    Invoke("StageTwoDifficulty", 30);
    Invoke("StageThreeDifficulty", 60);
  }

  /// <summary>
  /// Each call adjusts one obstacle type, so a full cycle of five takes 2.5 seconds.
  /// </summary>
  private void Calibrate()
  {
    // We need those lines to stretch out as the game scales up so it's less chaotic
    if (ZigZag.instance.speed < 8)
      ZigZag.instance.speed += 0.01f;

    // On difficulty scaleup we do a full lap of adjustments at prescribed rates
    // This helps manage complexity introduction, as long as it's gradual
    switch (lastAdjusted)
    {
      case ObstacleTypes.Wall:
        // Never let spawn rate minimum and maximum meet or cross
        if (spawnSystem.floatingSpawnGap[0] < spawnSystem.floatingSpawnGap[1])
          spawnSystem.floatingSpawnGap[1] -= adjustmentRate;
        // Only decrease floating spawn gap to a certain point
        // after this every object type will have its own limiter per iteration
        if (spawnSystem.floatingSpawnGap[0] > minFloatingGap)
          spawnSystem.floatingSpawnGap[0] -= adjustmentRate;
        lastAdjusted = ObstacleTypes.Floating;
        break;
      case ObstacleTypes.Floating:
        if (spawnSystem.stuckSpawnGap[0] < spawnSystem.stuckSpawnGap[1])
          spawnSystem.stuckSpawnGap[1] -= adjustmentRate;
        if (spawnSystem.stuckSpawnGap[0] > minStuckGap)
          spawnSystem.stuckSpawnGap[0] -= adjustmentRate;
        lastAdjusted = ObstacleTypes.Stuck;
        break;
      case ObstacleTypes.Stuck:
        if (spawnSystem.movingSpawnGap[0] < spawnSystem.movingSpawnGap[1])
          spawnSystem.movingSpawnGap[1] -= adjustmentRate;
        if (spawnSystem.movingSpawnGap[0] > minMovingGap)
          spawnSystem.movingSpawnGap[0] -= adjustmentRate;
        lastAdjusted = ObstacleTypes.Moving;
        break;
      case ObstacleTypes.Moving:
        if (spawnSystem.collectionSpawnGap[0] < spawnSystem.collectionSpawnGap[1])
          spawnSystem.collectionSpawnGap[1] -= adjustmentRate;
        if (spawnSystem.collectionSpawnGap[0] > minCollectionGap)
          spawnSystem.collectionSpawnGap[0] -= adjustmentRate;
        lastAdjusted = ObstacleTypes.Collection;
        break;
      case ObstacleTypes.Collection:
        if (spawnSystem.wallSpawnGap[0] < spawnSystem.wallSpawnGap[1])
          spawnSystem.wallSpawnGap[1] -= adjustmentRate;
        if (spawnSystem.wallSpawnGap[0] > minWallGap)
          spawnSystem.wallSpawnGap[0] -= adjustmentRate;
        lastAdjusted = ObstacleTypes.Wall;
        break;
    }
  }
  private void StageTwoDifficulty()
  {
    // Adding to the live pools makes the new prefabs eligible on the next spawn.
    for (int i = 0; i < dTwoStuck.Length; i++)
    {
      spawnSystem.stuckObstacles.Add(dTwoStuck[i]);
    }

    for (int i = 0; i < dTwoCollection.Length; i++)
    {
      spawnSystem.obstacleCollection.Add(dTwoCollection[i]);
    }
  }

  private void StageThreeDifficulty()
  {
    for (int i = 0; i < dThreeStuck.Length; i++)
    {
      spawnSystem.stuckObstacles.Add(dThreeStuck[i]);
    }
  }
}
