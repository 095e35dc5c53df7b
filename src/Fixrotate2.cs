using UnityEngine;

public class Fixrotate2 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Resetting to identity every frame keeps this object's world rotation fixed whatever its
        // parent does.
        transform.rotation = Quaternion.identity;

    }
}
