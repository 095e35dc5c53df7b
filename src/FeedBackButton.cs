/*
 * A button component whose Start and OnClick handlers are both empty.
 */
using UnityEngine;

public class FeedBackButton : MonoBehaviour
{

    void Start()
    {

    }

    void OnClick()
    {
    }
}
