/*
 * Hides the tip marker whenever GameData.isUpdateTipSee is false, checking on start, on enable and
 * every frame. On click, it asks the server to clear that flag when the flag is set.
 */
using UnityEngine;
using UI;

public class UpdateTipNoSeeButton : MonoBehaviour
{
    public GameObject tipTag;

    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        if(GameData.isUpdateTipSee == false)
        {
            tipTag.SetActive(false);
        }
    }

    public void OnClick()
    {
        if(GameData.isUpdateTipSee)
        {
            Interface.UpdateTipseeChange(false, null);
        }
    }
}
