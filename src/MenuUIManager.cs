/*
 * Waits each frame until GarageManager has finished, then once shows the menu, hides the dialog
 * root and loading screen, sets isLoadUIFinished for MainBoard and starts the menu music.
 */
using UnityEngine;

public class MenuUIManager : MonoBehaviour
{
    public static bool isLoadUIFinished = false;

    public MenuRootController menuRoot;
    public DialogRootController dialogRoot;
    public GameObject loadRoot;
    private bool isStartLoadUI;

    void Start()
    {
        isStartLoadUI = false;
        isLoadUIFinished = false;
    }

    void Update()
    {
        if (GarageManager.isLoadGarageFinished && !isStartLoadUI)
        {
            // Guarded by isStartLoadUI so loadUI runs once even though Update keeps polling.
            isStartLoadUI = true;
            loadUI();
        }
    }

    private void loadUI()
    {
        menuRoot.Show();
        dialogRoot.Show(false);
        loadRoot.SetActive(false);
        isLoadUIFinished = true;
        SoundManager.instance.PlayMenuBackGroundMusic();
    }
}
