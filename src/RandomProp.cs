/*
 * Holds the prop last drawn at random. Its index is saved under "RandomPropIndex", with -1 meaning
 * none, and is mirrored in GameData.randomProp. Update shows the label and background only while a
 * prop exists. Init must run before other code uses instance, because PropShowController calls
 * GetRandomProp through it.
 */
using UnityEngine;

public class RandomProp : MonoBehaviour 
{
	public static RandomProp instance;
	
	public PropInfo[] randomPropInfos;
	public GameObject BackGround;
	public UILabel infoLabel;
	public GameObject changeEffect;

	public void Init()
	{	
		instance = this;
	}

	void Start () 
	{
		InitRandomProp();
		// Calling Update directly sets visibility at once instead of waiting for the next frame.
		Update();
	}

	void OnEnable()
	{
		InitRandomProp();
		Update();
	}

	void Update () 
	{
		if(GameData.randomProp != null)
		{
			if(!infoLabel.gameObject.activeInHierarchy)
			{
				infoLabel.gameObject.SetActive(true);
			}
			if(!BackGround.gameObject.activeInHierarchy)
			{
				BackGround.gameObject.SetActive(true);
			}
		}
		else
		{
			if(infoLabel.gameObject.activeInHierarchy)
			{
				infoLabel.gameObject.SetActive(false);
			}
			if(BackGround.gameObject.activeInHierarchy)
			{
				BackGround.gameObject.SetActive(false);
			}
		}
	}

	void InitRandomProp()
	{
		GameData.randomPropIndex = CommonUtil.GetDataInt("RandomPropIndex", -1);

		if(GameData.randomPropIndex != -1)
		{
			// The saved index is used without a range check, so it must fit randomPropInfos.
			GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
			UpdateLabel();
		}
		else
		{
			GameData.randomProp = null;
		}
	}

	public void GetRandomProp()
	{
		// The integer overload of Random.Range excludes its maximum, so the index runs from 0 to
		// Length - 1.
		GameData.randomPropIndex = Random.Range(0, randomPropInfos.Length);

		CommonUtil.SetDataInt("RandomPropIndex", GameData.randomPropIndex, true);
		GameData.randomProp = randomPropInfos[GameData.randomPropIndex];
			
		UpdateLabel();
		ShowChangeEffect();
	}
	private void ShowChangeEffect()
	{
		Instantiate(changeEffect, gameObject.transform.position, Quaternion.Euler(0, 0, -90));
	}
	
	void UpdateLabel()
	{
		// Update runs first so the label is active before its text is set.
		Update();

		string description = string.Empty;
		switch(GameData.randomProp.type)
		{
		case PropType.Coin:
			description = "Increasing " + GameData.randomProp.value + " times coin number";
			break;
		case PropType.StartSprint:
			description = "Sprint" + GameData.randomProp.value + " seconds at start";
			break;
		case PropType.Nitrogen:
			description = "Increasing nitrogen's tank " + GameData.randomProp.value + "%";
			break;
		case PropType.Performance:
			description = "Promoting all attributes " + GameData.randomProp.value + "%";
			break;
		case PropType.RevivalSprint:
			description = "Reset after accelerated " + GameData.randomProp.value + " seconds";
			break;
		case PropType.Weapon:
			// For weapons the prop value is used as an index into the weapon list.
			description = "Free to use<" + WeaponSelectController.instance.weapons[(int)GameData.randomProp.value].weaponName + ">";
			break;
		default:
			break;
		}
		infoLabel.text = description;
	}
}
