/*
 * Drives the rider's visuals from motor states. PlayAnimation maps the state being entered to a
 * clip in motorAnimations and hands attacks to ShowWeapon. ShowWeapon shows the left or right mesh
 * for the weapon chosen by SetWeapon and plays that weapon's attack clip. EnableRagdoll switches
 * the child bodies between animation and physics, using the arrays filled by the SetRagdoll
 * context-menu command, and SetAllWeapon fills weaponObjects from the editor.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One left and one right object per weapon type. Each ShowWeapon call toggles only the one that
/// matches weaponType and side.
/// </summary>
[System.Serializable]
public class WeaponObjects
{
    public GameObject leftFoot;
    public GameObject rightFoot;
    public GameObject leftBat;
    public GameObject rightBat;
    public GameObject leftChain;
    public GameObject rightChain;
    public GameObject leftCactus;
    public GameObject rightCactus;
}

/// <summary>
/// Clips played on this object's legacy Animation component by clip name, so each must also be
/// added to that component.
/// </summary>
[System.Serializable]
public class MotorAnimations
{
    public AnimationClip stand;

    public AnimationClip drive;
    public AnimationClip driveHighSpeed;

    public AnimationClip AttackBootsLeft;
    public AnimationClip AttackBootsRight;

    public AnimationClip AttackBatLeft;
    public AnimationClip AttackBatRight;

    public AnimationClip AttackChainLeft;
    public AnimationClip AttackChainRight;

    public AnimationClip AttackCactusLeft;
    public AnimationClip AttackCactusRight;

    public AnimationClip hurtLeft;
    public AnimationClip hurtRight;

    public AnimationClip fly1;
    public AnimationClip fly2;

    public AnimationClip TurnLeft;
    public AnimationClip TurnRight;
}

public class MotorPlayerSkin : MonoBehaviour
{

    public MotorAnimations motorAnimations;
    public Transform root;

    /// <summary>
    /// Filled by SetRagdoll. EnableRagdoll pairs rigidbodies and colliders by index, so the
    /// collider list needs at least as many entries, in matching order.
    /// </summary>
    public Rigidbody[] ragdollRigdbodys;
    public List<Collider> ragdollColliders;
    [HideInInspector]
    public bool isEnableRagdoll;
    [HideInInspector]
    public WeaponType weaponType;
    public WeaponObjects weaponObjects;
    MotorPlayerSkinController mpsc;

    void Start()
    {
        // Puts every attack clip at normal playback speed. Each clip named here must exist in the
        // Animation component before Start runs.
        animation[motorAnimations.AttackBootsLeft.name].speed = 1;
        animation[motorAnimations.AttackBootsRight.name].speed = 1;

        animation[motorAnimations.AttackBatLeft.name].speed = 1;
        animation[motorAnimations.AttackBatRight.name].speed = 1;

        animation[motorAnimations.AttackCactusLeft.name].speed = 1;
        animation[motorAnimations.AttackCactusRight.name].speed = 1;

        animation[motorAnimations.AttackChainLeft.name].speed = 1;
        animation[motorAnimations.AttackChainRight.name].speed = 1;
    }

    public void SetWeapon(WeaponType type)
    {
        // Only records the type; which meshes and clips appear is decided when ShowWeapon runs.
        this.weaponType = type;

    }

    /// <summary>
    /// Editor command that gathers every child Rigidbody and every non-trigger child Collider, then
    /// leaves the ragdoll off. Trigger colliders are skipped so they keep working while the ragdoll
    /// is off.
    /// </summary>
    [ContextMenu("SetRagdoll")]
    void SetRagdoll()
    {
        ragdollRigdbodys = GetComponentsInChildren<Rigidbody>();
        ragdollColliders = new List<Collider>();
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (var item in colliders)
        {
            if (!item.isTrigger)
            {
                ragdollColliders.Add(item);

            }
        }
        EnableRagdoll(false);
    }

    /// <summary>
    /// When enabled, colliders are on and bodies are non-kinematic so physics moves them. When
    /// disabled, colliders are off and bodies are kinematic so animation moves them.
    /// </summary>
    public void EnableRagdoll(bool enable)
    {
        for (int i = 0; i < ragdollRigdbodys.Length; i++)
        {
            ragdollColliders[i].enabled = enable;
            ragdollRigdbodys[i].isKinematic = !enable;
        }
    }

    /// <summary>
    /// Sets the active state of the current weapon's mesh on one side. Only showing also plays the
    /// matching attack clip, so hiding leaves whatever animation is running. A weaponType outside
    /// the four handled cases changes nothing.
    /// </summary>
    public void ShowWeapon(bool show, bool left)
    {
        switch (weaponType)
        {
            case WeaponType.Boots:
                if (left)
                {
                    weaponObjects.leftFoot.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBootsLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightFoot.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBootsRight.name);
                    }
                }
                break;
            case WeaponType.Bat:
                if (left)
                {
                    weaponObjects.leftBat.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBatLeft.name);

                    }
                }
                else
                {
                    weaponObjects.rightBat.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackBatRight.name);
                    }
                }
                break;
            case WeaponType.Chain:
                if (left)
                {
                    weaponObjects.leftChain.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackChainLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightChain.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackChainRight.name);
                    }
                }
                break;
            case WeaponType.Cactus:
                if (left)
                {
                    weaponObjects.leftCactus.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackCactusLeft.name);
                    }
                }
                else
                {
                    weaponObjects.rightCactus.SetActive(show);
                    if (show)
                    {
                        animation.Play(motorAnimations.AttackCactusRight.name);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Editor command that finds the eight weapon objects by exact scene name and hides them.
    /// GameObject.Find searches the whole scene and sees only active objects, so each must be
    /// active and uniquely named when this runs, or a null reference follows.
    /// </summary>
    [ContextMenu("Set all weapon")]
    void SetAllWeapon()
    {
        weaponObjects = new WeaponObjects();
        weaponObjects.leftFoot = GameObject.Find("LeftFoot");
        weaponObjects.rightFoot = GameObject.Find("RightFoot");
        weaponObjects.leftBat = GameObject.Find("LeftBat");
        weaponObjects.rightBat = GameObject.Find("RightBat");
        weaponObjects.leftChain = GameObject.Find("LeftChain");
        weaponObjects.rightChain = GameObject.Find("RightChain");
        weaponObjects.leftCactus = GameObject.Find("LeftCactus");
        weaponObjects.rightCactus = GameObject.Find("RightCactus");
        weaponObjects.leftFoot.SetActive(false);
        weaponObjects.rightFoot.SetActive(false);
        weaponObjects.leftBat.SetActive(false);
        weaponObjects.rightBat.SetActive(false);
        weaponObjects.leftChain.SetActive(false);
        weaponObjects.rightChain.SetActive(false);
        weaponObjects.leftCactus.SetActive(false);
        weaponObjects.rightCactus.SetActive(false);
    }


    /// <summary>
    /// Chooses the animation for the state being entered. lastState matters only for turns,
    /// attackLeft only for Attack, and hurtLeft only for Hurt. Drive, Drive_HighSpeed and Stand
    /// cross-fade (the last two over 0.35 s and 0.5 s), Fly and Hurt cut directly, and any other
    /// state only logs an error.
    /// </summary>
    public void PlayAnimation(MotorFSM.State nextState, MotorFSM.State lastState, bool attackLeft, bool hurtLeft)
    {
        switch (nextState)
        {
            case MotorFSM.State.Attack:
                ShowWeapon(true, attackLeft);
                break;
            case MotorFSM.State.Drive:
                animation.CrossFade(motorAnimations.drive.name);

                break;
            case MotorFSM.State.Drive_HighSpeed:
                animation.CrossFade(motorAnimations.driveHighSpeed.name, 0.35f);
                break;
            case MotorFSM.State.Fly:
                animation.Play(motorAnimations.fly1.name);
                break;
            case MotorFSM.State.Hurt:
                if (hurtLeft)
                {
                    animation.Play(motorAnimations.hurtLeft.name);
                }
                else
                {
                    animation.Play(motorAnimations.hurtRight.name);
                }
                break;
            case MotorFSM.State.Stand:
                animation.CrossFade(motorAnimations.stand.name, 0.5f);
                break;
            case MotorFSM.State.TurnLeft:
                // The drive clip that matches the previous speed starts at once, then the turn
                // clip blends in over 0.3 s, so the turn starts from the matching drive pose.
                if (lastState == MotorFSM.State.Drive_HighSpeed)
                {
                    animation.Play(motorAnimations.driveHighSpeed.name);
                }
                else
                {
                    animation.Play(motorAnimations.drive.name);
                }
                animation.CrossFade(motorAnimations.TurnLeft.name, 0.3f);
                break;
            case MotorFSM.State.TurnRight:
                if (lastState == MotorFSM.State.Drive_HighSpeed)
                {
                    animation.Play(motorAnimations.driveHighSpeed.name);
                }
                else
                {
                    animation.Play(motorAnimations.drive.name);
                }
                animation.CrossFade(motorAnimations.TurnRight.name, 0.3f);
                break;
            default:
                Debug.LogError("don't have this animation");
                break;
        }
    }
}
