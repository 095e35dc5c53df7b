using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerReachesMainWithTopBarMusicAndOneDialog()
    {
        using (Play game = new Play())
        {
            Assert.Contains("QuickLoginButton", game.Do("screen"));
            string screen = game.Guest();
            Assert.Contains("menu: MAIN", screen);
            Assert.Contains("dialog: GuideTip", screen);
            Assert.Contains("GoldLabel: 0", screen);
            Assert.Contains("DiamondLabel: 0", screen);
            Assert.Contains("StarLabel: 0", screen);
            Assert.True(SoundManager.instance.MenuBackGroundMusic.isPlaying);
            Assert.Equal(1, DialogRootController.instance.CurrentDialogLength());
        }
    }
}
