/*
 * Drives a circular dial that sets the shared sensitivity value as a fraction of a full clockwise
 * turn from straight up. Each frame, Update first copies any change in GameData.sensitivityValue
 * into the dial's fill, rotation and percentage label. It then turns mouse input into a new value:
 * a press that hits this collider starts a drag, held movement recomputes the angle, and release
 * saves the value. A value written by the drag is drawn on the next frame, because the comparison
 * runs before the input handling.
 */
using UnityEngine;

public class SensitivityTurnButton : MonoBehaviour
{
    public Camera uiCamera;
    public UISprite spt;
    public UILabel label;
    public GameObject lightGO;

    /// <summary>
    /// Starts at -1 so that the first Update normally finds a difference and draws the dial.
    /// </summary>
    public float sensitivityValue = -1f;
    private float percentValue = -1f;

    private bool isDragging = false;
    private float distance = 0f;
    private float lastAngle = 0f;

    void Start()
    {
        // Running Update once at start draws the dial from the stored value before the first
        // frame.
        Update();
    }

    void Update()
    {
        if (sensitivityValue != GameData.sensitivityValue)
        {
            sensitivityValue = GameData.sensitivityValue;
            OnValueChanage();
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // Only a press that lands on this dial's own collider begins a drag.
                if (hit.collider == collider)
                {
                    Vector3 offset = hit.point - transform.position;
                    float angle = Vector3.Angle(Vector3.up, offset);
                    // Vector3.Angle is unsigned, so points left of centre are mirrored into 180 to
                    // 360. Example: an offset pointing straight left gives 90, which becomes 270,
                    // a value of 0.75.
                    if (offset.x < 0f)
                    {
                        angle = 360 - angle;
                    }
                    GameData.sensitivityValue = angle / 360;
                    // The hit distance is kept so that each later ray is projected to the same
                    // depth while dragging.
                    distance = hit.distance;
                    isDragging = true;
                    lastAngle = angle;
                }
            }
        }

        if (Input.GetMouseButton(0) && isDragging)
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            Vector3 pos = ray.GetPoint(distance);
            Vector3 offset = pos - transform.position;
            float angle = Vector3.Angle(Vector3.up, offset);
            if (offset.x < 0f)
            {
                angle = 360 - angle;
            }

            // A jump of 180° or more means the drag crossed the top, so the value is clamped
            // instead of wrapping: 360 (100%) from the high side and 3.6 (1%) from the low side.
            // lastAngle is kept, so the dial stays clamped until the drag comes back.
            if (Mathf.Abs(lastAngle - angle) >= 180)
            {
                if (lastAngle > 180)
                {
                    angle = 360;
                }
                else
                {
                    angle = 3.6f;
                }
            }
            else
            {
                lastAngle = angle;
            }
            GameData.sensitivityValue = angle / 360;
        }
        // Any release, even one away from the dial, ends the drag and saves the value.
        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
            RecordValue();
        }
    }

    public void OnValueChanage()
    {
        // The light is rotated by (1 - value) * 360 degrees about z. Example: 0.25 gives 270. A
        // value of 1 or more fixes the rotation at 360.
        lightGO.transform.rotation = Quaternion.Euler(0, 0, (sensitivityValue >= 1 ? 1 : 1 - sensitivityValue) * 360);
        spt.fillAmount = sensitivityValue;
        percentValue = spt.fillAmount * 100f;
        // The percentage is truncated to an int, so a fill of 0.257 shows 25%.
        label.text = (int)percentValue + "%";
    }

    public void RecordValue()
    {
        // The value is saved only when the mouse button is released, not during the drag.
        CommonUtil.SetDataFloat("sensitivityValue", GameData.sensitivityValue);
    }
}
