/*
 * Keeps two sliders for one motor part in step with the selected motor. Each frame, the part of
 * this type is looked up again only when the selection changes. currentBar eases toward the value
 * of the current grade, or of the last grade once the grade is past the table. On the upgrade
 * menu, updateBar also eases toward the next grade's value. Values are normalised by type: Tire
 * maps v to (v-30)/20, so 50 gives 1, Power divides by the engine maximum, Nitrogen by the
 * nitrogen maximum, and the rest by the shared unit maximum.
 */
using UnityEngine;

public class MotorUnitProgressBar : MonoBehaviour
{
    public MotorUnitType type;
    public UISlider currentBar;
    public UISlider updateBar;

    private MotorData motorData;
    private MotorUnit motorUnit;

    void Start()
    {
        // Running one update here sets the bars before the first frame is drawn.
        Update();
    }

    void Update()
    {
        UpdateCurrentMotor();
        // Lerp with 0.13 covers 13% of the remaining gap each frame: from 0 toward 1 the bar reads
        // 0.13, then about 0.243.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue)
        {
            if (type == MotorUnitType.Tire)
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue - 30) / 20), 0.13f);
            else if (type == MotorUnitType.Power)
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue) / GameData.motorEngineMaxValue), 0.13f);
            else if (type == MotorUnitType.Nitrogen)
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue) / GameData.motorNitrogenMaxValue), 0.13f);
            else
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue) / GameData.motorUnitMaxValue), 0.13f);
        }
        else if (motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && currentBar.value != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue)
        {
            if (type == MotorUnitType.Tire)
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue - 30) / 20), 0.13f);
            else if (type == MotorUnitType.Power)
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue) / GameData.motorEngineMaxValue), 0.13f);
            else if (type == MotorUnitType.Nitrogen)
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue) / GameData.motorNitrogenMaxValue), 0.13f);
            else
                currentBar.value = Mathf.Lerp(currentBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue) / GameData.motorUnitMaxValue), 0.13f);
        }
        // The preview bar is shown only on the upgrade menu and only while a next grade exists, so
        // unitGrade + 1 stays inside the table.
        if (MenuRootController.instance.currentType() == MenuType.MOTOR_UPDATE && motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)//use to updateBar.
        {
            if (!updateBar.gameObject.activeInHierarchy)
            {
                updateBar.gameObject.SetActive(true);
            }
            if (updateBar.value != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue)
            {
                if (type == MotorUnitType.Tire)
                    updateBar.value = Mathf.Lerp(updateBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue - 30) / 20), 0.13f);
                else if (type == MotorUnitType.Power)
                    updateBar.value = Mathf.Lerp(updateBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue) / GameData.motorEngineMaxValue), 0.13f);
                else if (type == MotorUnitType.Nitrogen)
                    updateBar.value = Mathf.Lerp(updateBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue) / GameData.motorNitrogenMaxValue), 0.13f);
                else
                    updateBar.value = Mathf.Lerp(updateBar.value, ((motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue) / GameData.motorUnitMaxValue), 0.13f);
            }
        }
        else
        {
            if (updateBar.gameObject.activeInHierarchy)
            {
                updateBar.gameObject.SetActive(false);
            }
        }
    }

    private void UpdateCurrentMotor()
    {
        // The comparison is by reference, so the units are scanned again only when a different
        // motor is selected; if no unit matches the type, motorUnit keeps its previous value.
        if (motorData != MotorShowController.instance.SelectedMotor())
        {
            motorData = MotorShowController.instance.SelectedMotor();
            for (int i = 0; i < motorData.motorUnits.Length; i++)
            {
                if (motorData.motorUnits[i].type == type)
                {
                    motorUnit = motorData.motorUnits[i];
                }
            }
        }
    }

}
