/*
 * Rates the device by processor count and caches the tier in a static field. The tier is computed
 * lazily, on the first GetEPR call.
 */
using UnityEngine;

public class EquipmentRate {
    public enum EPR
    {
        None,
        Low,
        Mid,
        Hight
    }

    public static EPR currentEPR = EquipmentRate.EPR.None;
    public static void InitERP()
    {
        int CPU = SystemInfo.processorCount;
        // One processor gives Low, exactly two give Mid, and three or more give Hight.
        if (CPU < 2)
        {
            currentEPR = EquipmentRate.EPR.Low;
        }
        else if (CPU == 2)
        {
            currentEPR = EquipmentRate.EPR.Mid;
        }
        else
        {
            currentEPR = EquipmentRate.EPR.Hight;
        }
    }
    public static EPR GetEPR()
    {
        if (currentEPR == EPR.None)
        {
            InitERP();
        }
        return currentEPR;
    }
}
