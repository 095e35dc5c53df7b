/*
 * Shows either the forced-guide tip or the normal one, depending on the IsForceGuide switch read
 * once at Start.
 */
using UnityEngine;

namespace UI
{
    public class GuideTipDialog : MonoBehaviour
    {
        public GameObject goNormal;
        public GameObject goForce;

        // Use this for initialization
        void Start()
        {
            goNormal.SetActive(!FunctionSwitchController.instance.IsForceGuide);
            goForce.SetActive(FunctionSwitchController.instance.IsForceGuide);
        }
    }
}
