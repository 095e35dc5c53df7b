/*
 * Shows the end-of-race rank, then routes to the screen that fits the level type: either three
 * seconds after the board appears, or at once on a click. Any pending timed call is cancelled
 * first, so OverGame runs once per showing. EnterMuityplayRecordButton stops the game music and
 * opens the multiplayer record menu.
 */
using UnityEngine;

namespace UI
{
    public class EndBoard : MonoBehaviour
    {
        public UISprite sprRank;

        private void OnEnable()
        {
            // Scale is reset first so each showing shakes from the same size.
            this.sprRank.transform.localScale = Vector3.one;
            this.sprRank.spriteName = UIInfo.GetRankSpriteName(GameData.selectedLevel.OverRank);
            iTween.ShakeScale(this.sprRank.gameObject, iTween.Hash(new object[] { "x", 3f, "y", 3f, "time", 0.2f, "ignoretimescale", true }));
            SoundManager.instance.PlayElimination();
            if (IsInvoking("OverGame"))
            {
                CancelInvoke("OverGame");
            }
            Invoke("OverGame", 3f);
        }

        private void OnClick()
        {
            if (IsInvoking("OverGame"))
            {
                CancelInvoke("OverGame");
            }
            OverGame();
        }

        public void OverGame()
        {
            // Multiplayer types open the rank menu without stopping the music. A level type not
            // listed here does nothing.
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.Guide:
                    GuideExeMessage.instance.ShowGuide(GuideType.FINISH);
                    break;

                case LevelType.Classic:
                case LevelType.Knockout:
                case LevelType.Fence:
                    SoundManager.instance.StopGameBackGroundMusic();
                    MenuRootController.instance.ShowMenu(MenuType.OVER);
                    break;

                case LevelType.CompetitionClassic:
                case LevelType.CompetitionFence:
                    SoundManager.instance.StopGameBackGroundMusic();
                    MenuRootController.instance.ShowMenu(MenuType.END_COMP);
                    break;
                case LevelType.MultiplayerClassic:
                case LevelType.MultiplayerKnockout:
                    MenuRootController.instance.ShowMenu(MenuType.MUITYPLAY_RANK);
                    break;
            }
        }
    }
}

namespace UI
{
    public class EnterMuityplayRecordButton : MonoBehaviour
    {
        void OnClick()
        {
            SoundManager.instance.StopGameBackGroundMusic();
            MenuRootController.instance.ShowMenu(MenuType.MUITYPLAY_RECORD);
        }
    }
}
