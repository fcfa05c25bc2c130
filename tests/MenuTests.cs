using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Start
{
    [Fact]
    public void SoundSwitchIsSavedAndSilencesTheNextRun()
    {
        Boot();
        Do("click Sound");
        Assert.Equal(0, PlayerPrefs.GetInt(GM.SOUND, 1));
        Assert.True(Shown("banSound"));
        Do("click Play", "wait 1", "jump");
        Assert.DoesNotContain("one shot jump", Printed);
    }

    [Fact]
    public void MusicSwitchIsSavedStopsTheMusicAndSilencesTheNextRun()
    {
        Boot();
        Do("click Music");
        Assert.Equal(0, PlayerPrefs.GetInt(GM.MUSIC, 1));
        Assert.True(Shown("banMusic"));
        Assert.Contains("[sound] stop bgMenu", Printed);
        Do("click Play", "wait 1");
        Assert.DoesNotContain("play bgGamePlay", Printed);
    }
}
