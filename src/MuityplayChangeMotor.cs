/*
 * Opens the garage menu when this object is clicked.
 */
using UnityEngine;

public class MuityplayChangeMotor : MonoBehaviour 
{
    void OnClick()
    {
        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
    }
}
