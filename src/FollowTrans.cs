using UnityEngine;

/// <summary>
/// Keeps this object (an effect) on the target's position.
/// </summary>
public class FollowTrans : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position;
        }
    }
}
