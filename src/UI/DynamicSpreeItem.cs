/*
 * One reward entry: itemId 11 marks a motor whose count is the motor key, and itemId 12 with a
 * positive count a season.
 */
using UnityEngine;

namespace UI
{
    [System.Serializable]
    public class DynamicSpreeItem
    {
        public int itemId;
        public int count;

        public bool isMotor()
        {
            return itemId == 11;
        }

        public bool isMotor(int index)
        {
            return isMotor() && count == index;
        }

        public bool isSeason()
        {
            return itemId == 12 && count > 0;
        }
    }
}
