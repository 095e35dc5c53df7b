/*
 * Drives the garage bike carousel. Motors holds the bikes that can be browsed, and backupMotors
 * keeps the full list from Awake. updateShowMotors narrows Motors to the bikes a competition
 * permits, and resetMotors restores the full list. ShowNext and ShowPre slide the current bike out
 * and the next one in with TweenPosition, and they set isMoving until ClosePre hides the bike that
 * slid out. Every change of bike goes through RecordSelectedMotor, which saves showIndex as
 * GameData.motorShowIndex. The rate fields feed an editor-only cost rescale.
 */
using UnityEngine;

[System.Serializable]
public class MotorUnitGradeInfo
{
	public float unitValue;
	public CostInfo buyCost;
}

[System.Serializable]
public class MotorUnit
{
	public MotorUnitType type;
	public int unitGrade;
	public MotorUnitGradeInfo[] unitGradeInfos;
}

public class MotorShowController : MonoBehaviour {
	
	public static MotorShowController instance;
	
	public int showIndex;
	/// <summary>
	/// These multipliers are read only by GenFixRate, which resets them to 1 after use.
	/// </summary>
	public float buy_rate = 1f;
	public float hire_rate = 1f;
	public float upgrade_rate = 1f;
	public float all_update_rate = 1f;
	
	public GameObject[] Motors;
	public Vector3 leftPosition;
	public Vector3 rightPosition;
	public Vector3 centerPosition;

	public GameObject planeFrame;
	
	private bool isMoving = false;
	private bool isShowNext = false;
	public GameObject UpdateGlow;
	
	private MenuType currentType;
	//motor data
	private GameObject[] backupMotors;

	void Awake()
	{
		instance = this;
		
		// This keeps the complete bike list, so Motors can be replaced by a filtered array and
		// restored later.
		backupMotors = Motors;
	}
	// Use this for initialization
	void Start () {
		for (int i=0;i<Motors.Length;i++)
		{
			GetMotorData(i).Update();
		}
		// Shows the bike chosen last time (GameData.motorShowIndex, loaded from the save).
		ShowByIndex(GameData.motorShowIndex);
	}

	public int ShowCount()
	{
		int count = 0;
		for (int i=0;i<Motors.Length;i++)
		{
			if (Motors[i].gameObject.activeSelf)
				count++;
		}
		return count;
	}
	
	public void updateShowMotors()
	{
		// 隐藏所有飞机
		for (int i=0;i<backupMotors.Length;i++)
		{
			backupMotors[i].SetActive(false);
		}
		
		int[] showMotors = CommonUtil.getMotorsByPermission(GameData.selectedComp.limits);
			
		GameObject[] newMotors = new GameObject[showMotors.Length];
		int index = 0;
		// A bike is kept when its object name is "Motor" followed by a permitted id. The result
		// follows the order of backupMotors, not the order of showMotors.
		for (int i=0;i<backupMotors.Length;i++)
		{
			for (int j=0;j<showMotors.Length;j++)
			{
				if (backupMotors[i].name.Equals("Motor"+showMotors[j]))
				{
					newMotors[index] = backupMotors[i];
					index++;
				}
			}
		}
		
		//更新数据
		Motors = newMotors;
		
		for (int i=0;i<Motors.Length;i++)
		{
			GetMotorData(i).Update();
		}
		foreach(GameObject motor in Motors)
			motor.gameObject.SetActive(false);
		
		// The bike whose motorIndex equals the first permitted id is shown, which also saves its
		// position in the filtered array.
		ShowByRealIndex(showMotors[0]);
	}
	
	
	public void resetMotors()
	{
		// 还原所有飞机
		for (int i=0;i<backupMotors.Length;i++)
		{
			// This maps the saved position from the filtered array back to the full list. For
			// example, if the filtered array is [Motor2, Motor5] and the index is 1, it becomes
			// the index of Motor5 in backupMotors.
			if (Motors[GameData.motorShowIndex] == backupMotors[i])
			{
				GameData.motorShowIndex = i;
				break;
			}
		}
				
		//更新数据
		Motors = backupMotors;
		
		for (int i=0;i<Motors.Length;i++)
		{
			GetMotorData(i).Update();
		}

		ShowByIndex(GameData.motorShowIndex);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (MenuRootController.instance.currentType() != currentType)
		{
			currentType = MenuRootController.instance.currentType();
			// Rotation is toggled only when the menu type changes. It stops in MOTOR_VIEW and runs
			// in every other menu.
			if (currentType == MenuType.MOTOR_VIEW) 
			{
				StopRotation();
			}
			else {
				ShowRotation();
			}
		}
		
		// When no slide is running and more than one bike is active, showing the recorded index
		// again leaves only that bike active, at the centre.
		if (!isMoving && ShowCount()>1)
			ShowByIndex(GameData.motorShowIndex);
	}
	
	public MotorData SelectedMotor()
	{
		return GetMotorData(showIndex);
	}
	
	public MotorData GetMotorData(int index)
	{
		// An index outside Motors gives null, not an exception.
		if (index>Motors.Length-1 || index <0) return null;
		
		return Motors[index].GetComponent<MotorData>();
	}
	
	public MotorData GetMotorDataFromBack(int index)
	{
		if (index>backupMotors.Length-1 || index <0) return null;
		
		return backupMotors[index].GetComponent<MotorData>();
	}
	
	public bool isAllBought()
	{
		foreach(GameObject motor in instance.Motors)
		{
			// Returns false as soon as one bike is still locked (a hired bike is locked too).
			if(motor.GetComponent<MotorData>().isLock)
			{
				return false;
			}
		}
		return true;
	}
	
	public void ShowLastUnLock()
	{
		// This scans from the end, so the unlocked bike with the highest index is shown. If every
		// bike is locked, nothing changes.
		for (int i=(Motors.Length-1);i>=0;--i)
		{
			if (! GetMotorData(i).isLock)
			{
				ShowByIndex(i);
				break;
			}
		}
	}
	
	public void ShowByRealIndex(int index)
	{
		for (int i=0;i<Motors.Length;i++)
		{
			if (GetMotorData(i) != null && GetMotorData(i).motorIndex == index)
			{
				ShowByIndex(i);
			}
		}
	}
	
	public void ShowByIndex(int index)
	{
		for(int i=0;i<Motors.Length;i++)
		{
			Motors[i].SetActive(false);
		}

		showIndex = index;
		
		for(int i=0;i<Motors.Length;i++)
		{
			if (i == index)
			{
				Motors[i].SetActive(true);
			}
			else
			{
				Motors[i].SetActive(false);
			}
			// The tween is disabled and the position zeroed, so a slide that was cut off cannot
			// keep moving the bike. An index outside the array leaves every bike hidden but is
			// still saved.
			Motors[i].GetComponent<TweenPosition>().enabled = false;
			Motors[i].transform.localPosition = Vector3.zero;
		}
		RecordSelectedMotor();
	}
	
	public bool IsMoving
	{
		get
		{
			return isMoving;
		}
	}
	
	public void ShowNext()
	{
		if (isMoving)
			return;
		if (Motors.Length <= 1)
			return;
		
		// isMoving blocks further slides until ClosePre clears it. isShowNext records the
		// direction, so ClosePre can work out which bike left.
		isMoving = true;
		isShowNext = true;
		MoveOutToLeft(Motors[showIndex]);
		if (showIndex >= Motors.Length - 1)
		{
			showIndex = 0;
		}
		else
		{
			showIndex ++;
		}
		MoveInFromRight(Motors[showIndex]);
		SoundManager.instance.PlayScorllView();
		RecordSelectedMotor();
	}
	
	public void ShowPre()
	{
		if (isMoving)
			return;
		if (Motors.Length <= 1)
			return;
		
		isMoving = true;
		isShowNext = false;
		MoveOutToRight(Motors[showIndex]);
		if (showIndex <= 0)
		{
			showIndex = Motors.Length - 1;
		}
		else
		{
			showIndex --;
		}
		MoveInFromLeft(Motors[showIndex]);
		SoundManager.instance.PlayScorllView();
		RecordSelectedMotor();
	}
	
	void MoveOutToLeft(GameObject motor)
	{
		motor.GetComponent<TweenPosition>().from = centerPosition;
		motor.GetComponent<TweenPosition>().to = leftPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	void MoveInFromLeft(GameObject motor)
	{
		motor.SetActive(true);
		motor.transform.localEulerAngles = new Vector3(0,0,0);
		motor.GetComponent<TweenPosition>().from = leftPosition;
		motor.GetComponent<TweenPosition>().to = centerPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	void MoveOutToRight(GameObject motor)
	{
		motor.GetComponent<TweenPosition>().from = centerPosition;
		motor.GetComponent<TweenPosition>().to = rightPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	void MoveInFromRight(GameObject motor)
	{
		motor.SetActive(true);
		motor.transform.localEulerAngles = new Vector3(0,0,0);
		motor.GetComponent<TweenPosition>().from = rightPosition;
		motor.GetComponent<TweenPosition>().to = centerPosition;
		motor.GetComponent<TweenPosition>().ResetToBeginning();
		motor.GetComponent<TweenPosition>().PlayForward();
	}
	
	public void ClosePre()
	{
		int pre;
		
		// This is the bike that slid out. With 3 bikes, ShowNext from index 2 wraps to 0, so pre
		// is 2. ShowPre from 0 wraps to 2, so pre is 0.
		if (isShowNext)
		{
			if (showIndex == 0)
			{
				pre = Motors.Length-1;
			}
			else
			{
				pre = showIndex -1;
			}
		}				
		else
		{
			if (showIndex == Motors.Length -1)
			{
				pre = 0;
			}
			else
			{
				pre = showIndex+1;
			}
		}
		
		Motors[pre].SetActive(false);
		isMoving = false;
	}
	
	public void ShowUpdateGlow()
	{
		// Each call makes a new glow at this object's x and z, at height 0, with no rotation.
		Instantiate(UpdateGlow,new Vector3(this.gameObject.transform.position.x,0,this.gameObject.transform.position.z),Quaternion.Euler(Vector3.zero));
	}
	
	
	private void RecordSelectedMotor()
	{
		GameData.motorShowIndex = showIndex;
		CommonUtil.SetDataInt("MotorShowIndex", GameData.motorShowIndex,true);

		// This runs on every bike change, so the garage board always reflects the bike shown.
		UI.StartBoard.instance.UpdateGarageBoard();
	}
	
	public GameObject[] BackupMotors
	{
		get
		{
			return backupMotors;
		}
	}
	
	public void StopRotation()
	{
		if (Motors[showIndex].GetComponent<RotationAnimation>().enabled)
		{
			Motors[showIndex].GetComponent<RotationAnimation>().enabled = false;
		}
		if (planeFrame.GetComponent<RotationAnimation>().enabled)
		{
			planeFrame.GetComponent<RotationAnimation>().enabled = false;
		}
	}
	
	public void ShowRotation()
	{
		if(showIndex >= Motors.Length)
			return;
		if (!Motors[showIndex].GetComponent<RotationAnimation>().enabled)
		{
			Motors[showIndex].GetComponent<RotationAnimation>().enabled = true;
		}
		if (!planeFrame.GetComponent<RotationAnimation>().enabled)
		{
			planeFrame.GetComponent<RotationAnimation>().enabled = true;
		}
	}
	
	public void ShowMotorFront()
	{
		// The bike and its frame both turn to the same local angle over one second, ignoring time
		// scale.
		iTween.RotateTo(Motors[showIndex],iTween.Hash(
			"x",0f,
			"y",-50f,
			"z",0f,
			"islocal",true,
			"time",1f,
		"ignoretimescale",true));
		iTween.RotateTo(planeFrame,iTween.Hash(
			"x",0f,
			"y",-50f,
			"z",0f,
			"islocal",true,
			"time",1f,
		"ignoretimescale",true));
		
	}
	
	#region Fix Cost Rate
	[ContextMenu("Fix Rate")]
	public void GenFixRate()
	{
		foreach (GameObject motor in Motors)
		{
			MotorData data = motor.GetComponent<MotorData>();
			// Each cost is multiplied and truncated. For example, 999 × 0.5 gives 499 and 1000 ×
			// 1.25 gives 1250.
			data.allUpdateCost.value = (int)(data.allUpdateCost.value * all_update_rate);
			data.unLockCost.value = (int)(data.unLockCost.value * buy_rate);
			data.hiredCost.value = (int)(data.hiredCost.value * hire_rate);
			foreach (MotorUnit unit in data.motorUnits)
			{
				foreach (MotorUnitGradeInfo gradeInfo in unit.unitGradeInfos)
				{
					gradeInfo.buyCost.value = (int)(gradeInfo.buyCost.value * upgrade_rate);
				}
			}
		}
		
		// Resetting to 1 means running the menu item again leaves the costs unchanged.
		buy_rate = 1f;
		hire_rate = 1f;
		upgrade_rate = 1f;
		all_update_rate = 1f;
	}
	#endregion
	
}
