using UnityEngine;

[System.Serializable]
public class PropInfo
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public PropType type;

    /// <summary>
    /// 值
    /// </summary>
    public float value;
}

public class PropSaveData
{
    /// <summary>
    /// 道具数量
    /// </summary>
    public int propCount = 0;

    /// <summary>
    /// 是否为免费
    /// </summary>
    public bool isFree;
}

/// <summary>
/// Mirrors one entry of GameData.propDatas; propIndex must be a valid index there.
/// </summary>
public class PropData : MonoBehaviour
{
    public int propIndex;

    /// <summary>
    /// 道具名称
    /// </summary>
    public string propName;

    /// <summary>
    /// 道具的图标名称
    /// </summary>
    public string propIconName;

    /// <summary>
    /// 道具信息
    /// </summary>
    public PropInfo propInfo;

    /// <summary>
    /// 购买道具所需花费的金币
    /// </summary>
    public CostInfo buyCost;

    /// <summary>
    /// 道具数量
    /// </summary>
    public int propCount = 0;

    /// <summary>
    /// 是否为免费
    /// </summary>
    public bool isFree;

    void Start()
    {
        LoadData();
    }

    void OnEnable()
    {
        LoadData();
    }

    /// <summary>
    /// Reloads every frame so the count stays in step with purchases and use elsewhere.
    /// </summary>
    void Update()
    {
        LoadData();
    }

    public void LoadData()
    {
        propCount = GameData.propDatas[propIndex].propCount;
        isFree = GameData.propDatas[propIndex].isFree;
    }
}
