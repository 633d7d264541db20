using UnityEngine;

/// <summary>
/// This Class handles the deletion of all zig zag lines placed. 
/// 
/// Simply attach this script to an object/s in the game with an OnTriggerEnter
/// method and as long as the lines are set up correctly they will be destroyed
/// based on the previousLines list length set from the speed you are
/// currently going, as more line pieces are placed the cleaner portion 
/// of the code will also have to grow.
/// </summary>
public class Cleaner : MonoBehaviour
{
  /// <summary>
  /// Destroys anything entering its trigger, not only line pieces.
  /// </summary>
  void OnTriggerEnter(Collider other)
  {
    // if we're cleaning LinePieces then we need to reset previousLines entries when we delete these pieces
    // That way we won't have null references
    if(other.tag == "LinePieces")
      ZigZag.instance.previousLines.RemoveAt(0);
    Destroy(other.gameObject);
  }
}
