using UnityEngine;

/// <summary>
/// Controller of a rider skin; MotorPlayerSkin only keeps a reference to it.
/// </summary>
public class MotorPlayerSkinController : MonoBehaviour
{
}
