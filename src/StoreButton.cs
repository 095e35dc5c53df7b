/*
 * Passes a click to the store board controller so that it shows its spree.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour
{
    void OnClick()
    {
        StoreBoardController.instance.ShowSpree();
    }
}
