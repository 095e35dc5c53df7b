/*
 * Holds references to the background sprites, icon and labels of one reward item, so other scripts
 * can set them.
 */
using UnityEngine;

public class RewardItemPrefab : MonoBehaviour {
    public UISprite[] background;
    public UISprite rewardIcon;
    public UILabel basicRequirement;
    public UILabel basicRequirementText;
    public UILabel reward;
    public UILabel detailRequirement;
}
