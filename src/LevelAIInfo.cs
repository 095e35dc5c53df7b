/*
 * Serializable entry that pairs a motor type and a weapon type with an AI level.
 */
using UnityEngine;

[System.Serializable]
public class LevelAIInfo
{
    public MotorType motorType;
    public int aiLevel;
    public WeaponType weaponType;
}
