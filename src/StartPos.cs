using UnityEngine;

/// <summary>
/// Marks a start position in a level; DefaultStartPos shares one, where ResetGame puts the player.
/// </summary>
public class StartPos : MonoBehaviour
{
}
