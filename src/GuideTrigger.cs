using UnityEngine;

/// <summary>
/// A place on the guide level's track that shows a guide step (attack, missile) when the player's
/// bike passes it.
/// </summary>
public class GuideTrigger : MonoBehaviour
{
    public GuideType type;

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.gameObject.CompareTag("Player"))
        {
            GuideExeMessage.instance.ShowGuide(type);
        }
    }
}
