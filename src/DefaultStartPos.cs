/*
 * Start publishes the inspector-assigned pos as a static default.
 */
using UnityEngine;

public class DefaultStartPos : MonoBehaviour
{
    public static StartPos defaultStartPos;
    public StartPos pos;

    void Start()
    {
        defaultStartPos = pos;
    }
}
