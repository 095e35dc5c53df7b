/*
 * A level tile that uses the level's map as its sprite and is enabled only while its season is
 * unlocked. Clicking stores the level as the selected one and opens the level info menu.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{
    public SeasonData seasonData;
    public LevelData leveData;
    public UIButton uiButton;

    void Start()
    {
        GetComponent<UISprite>().spriteName = leveData.levelMap;
        uiButton.normalSprite = leveData.levelMap;
    }

    void OnEnable()
    {
        // Calling Update here applies the lock state as soon as the tile is enabled, without
        // waiting for the next frame.
        Update();
    }

    void Update()
    {
        uiButton.isEnabled = !seasonData.isLock;
    }

    void OnClick()
    {
        GameData.selectedLevel = leveData;
        MenuRootController.instance.ShowMenu(MenuType.LEVEL_INFO);
    }
}
