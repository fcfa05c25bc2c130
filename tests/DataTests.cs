/*
 * Checks that saved values survive a second start of the program, and traces the tween demo's
 * positions over game time. Each Boot builds a new world and new singletons while PlayerPrefs.txt
 * stays, so values set through GM before the second Boot must come back from the file.
 */
using UnityEngine;
using Xunit;

public class DataTests : Start
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndASecondStartFindsWhatWasSaved()
    {
        Boot();
        var gm = GM.instance;
        // Right after Boot the gem key is not yet in the file, yet once the getters below have run
        // all nine keys exist.
        Assert.False(PlayerPrefs.HasKey(GM.GEM));
        Assert.Equal((0, 0, "0", 0), (gm.GetGem(), gm.GetBestScore(), gm.GetBoughtPlayer(), gm.GetPlayerSelected()));
        Assert.Equal((1, 1, 1, 1, 1), (gm.GetSoundEnable(), gm.GetMusicEnable(), gm.GetRateCount(), gm.GetShowRate(), gm.GetStartTime()));
        foreach (var key in new[] { GM.GEM, GM.BEST_SCORE, GM.BOUGHT_PLAYER, GM.PLAYER_SELECTED, GM.SOUND, GM.MUSIC, GM.RATE, GM.SHOW_RATE, GM.START_TIME_SHOW_AD })
        {
            Assert.True(PlayerPrefs.HasKey(key));
        }

        gm.SetGem(42);
        gm.SetPlayerBought("0;2");
        gm.SetPlayerSelected(2);
        Boot();
        // The second Boot yields a new GM, so these values are read back from the file, and
        // PLAYER_SELECTED 2 makes Preview2 the active preview.
        Assert.NotSame(gm, GM.instance);
        Assert.Equal((42, "0;2"), (GM.instance.GetGem(), GM.instance.GetBoughtPlayer()));
        Assert.True(Shown("Preview2"));
    }

    [Fact]
    public void TweenDemosMoveAndLoop()
    {
        Boot();
        Do("demo", "wait 1");
        // After 1 s CubeA stands at (-5, 2) and CubeB at (1, 2), while Target is at x 2 with scale
        // y 1.
        Assert.Equal((-5f, 2f, 1f, 2f), Round(Find("CubeA").transform.position.x, Find("CubeA").transform.position.y, Find("CubeB").transform.position.x, Find("CubeB").transform.position.y));
        var target = Find("Target").transform;
        Assert.Equal((2f, 135f, 1f, 2f), Round(target.position.y, target.localEulerAngles.y, target.localScale.y, target.position.x));
        Do("wait 1");
        // At 2 s the cubes reach (-3, 0) and (3, 0), and Target's scale y has fallen from 1 to 0.2
        // while its x moved from 2 to 4.
        Assert.Equal((-3f, 0f, 3f, 0f), Round(Find("CubeA").transform.position.x, Find("CubeA").transform.position.y, Find("CubeB").transform.position.x, Find("CubeB").transform.position.y));
        Assert.Equal((2f, 135f, 0.2f, 4f), Round(target.position.y, target.localEulerAngles.y, target.localScale.y, target.position.x));
        Do("wait 1");
        // At 3 s CubeA is back at -5 and Target back at x 2 with scale 1, so the tweens loop.
        Assert.Equal(-5f, Round(Find("CubeA").transform.position.x, 0, 0, 0).Item1);
        Assert.Equal((2f, 135f, 1f, 2f), Round(target.position.y, target.localEulerAngles.y, target.localScale.y, target.position.x));
        Do("wait 5");
        // Five seconds later Target rests at the origin with rotation 0 and scale 1.
        Assert.Equal((0f, 0f, 1f, 0f), Round(target.position.y, target.localEulerAngles.y, target.localScale.y, target.position.x));
    }

    /// <summary>
    /// Rounds to two decimals so that float error from adding up 0.02 s frames cannot fail the
    /// exact comparisons.
    /// </summary>
    static (float, float, float, float) Round(float a, float b, float c, float d)
    {
        return (System.MathF.Round(a, 2), System.MathF.Round(b, 2), System.MathF.Round(c, 2), System.MathF.Round(d, 2));
    }
}
