/*
 * WeaponSaveData holds the saved count and the forever flag for one weapon. WeaponData copies both
 * from GameData.weaponDatas at its weaponIndex on Start, on OnEnable and every frame, so any
 * change made to its own two fields is overwritten on the next frame.
 */
using UnityEngine;

public class WeaponSaveData{
	public int weaponCount;
	
	public bool isForever;
}

public class WeaponData : MonoBehaviour {

	public int weaponIndex;
	
	public string weaponName;

	public WeaponType type;

	public CostInfo buyCost;

	public int damageValue;
	
	// 武器的数量
	public int weaponCount;
	
	// 武器是否被选择
	public bool isSelected = false;
	
	// 武器是否永久，true：是，false：否
	public bool isForever;
	
	void Start () {
		Update();
	}
	
	void OnEnable () {
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateValue();
	}
	
	/// <summary>
	/// weaponIndex must be a valid index into GameData.weaponDatas.
	/// </summary>
	public void UpdateValue(){
		weaponCount = GameData.weaponDatas[weaponIndex].weaponCount;
		isForever = GameData.weaponDatas[weaponIndex].isForever;
	}
}
