/*
 * A motor preview area that turns horizontal drags into paging and a click into opening the motor
 * view. While the pointer is held, Update compares each frame's x with the previous frame's x. On
 * release, OnPress pages according to the last direction recorded.
 */
using UnityEngine;

public class MotorViewButton : MonoBehaviour 
{
	public MenuRootController rootController;
    public MotorShowController showController;

    private bool isLeft;
    private bool isRight;
    private Vector2 first = Vector2.zero;
    private Vector2 second = Vector2.zero;

	void Start()
	{				
	}
	
	void Update()
    {
		if( Input.GetMouseButtonDown(0))
        {
		    first = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
		
		if( Input.GetMouseButton(0))
        {
			second = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			if (second.x < first.x)
            {
				isLeft = true;
                isRight = false;
			}
            else if (second.x > first.x)
            {
				isLeft = false;
                isRight = true;
			}
            else
            {
				isLeft = false;
                isRight = false;
			}
			// first moves forward every frame, so the direction reflects only the most recent
			// frame. If a drag stops before release, both flags end false and no page changes.
			first = second;
		}
	}

	void OnPress(bool isPressed)
	{
        if (isPressed)
            return;
        if (isLeft)
        {
            // Dragging left shows the next motor, and dragging right shows the previous one.
            showController.ShowNext();
        }
        else if (isRight)
        {
            showController.ShowPre();
        }
    }

    void OnClick()
    {
        GameData.isFromMotorView = true;
        rootController.ShowMenu(MenuType.MOTOR_VIEW);
    }
}
