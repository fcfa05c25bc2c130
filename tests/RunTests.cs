using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Start
{
    [Fact]
    public void PlayLoadsTheRunWhereThePlayerRunsAndObstaclesAppearAhead()
    {
        Boot();
        var gm = GM.instance;
        Do("click Play");
        Assert.True(Shown("Loading"));
        Do("wait 0.04");
        Assert.True(Find("Slider").GetComponent<UnityEngine.UI.Slider>().value > 0);
        Do("wait 0.1");
        Assert.False(Shown("MainMenu"));
        Assert.Same(gm, GM.instance);
        Assert.Same(SoundManager.instance, Find("SoundManager").GetComponent<SoundManager>());

        Do("wait 3.1");
        var player = Find("Player").transform.position;
        Assert.InRange(player.x, 3.1f * 7.5f - 1, 3.2f * 7.5f);
        var camera = Find("Main Camera").transform.position;
        Assert.InRange(camera.x, player.x - 0.2f, player.x);
        Assert.Equal(0, camera.y);
        Assert.Contains(Find("Obstacles").transform.Cast<Transform>(), o => o.position.x > player.x && o.position.x < 100);
    }

    [Fact]
    public void CollectedGemsShowAgainWhenTheRowGoesBackToThePool()
    {
        Boot();
        Do("click Play", "wait 0.1");
        DoWhenInView("gem");
        var row = Find("Obstacles").transform.Cast<Transform>().Single(r => r.gameObject.activeSelf && r.Cast<Transform>().Any(g => !g.gameObject.activeSelf));
        WaitFor(() => !row.gameObject.activeSelf);
        Assert.All(row.Cast<Transform>(), g => Assert.True(g.gameObject.activeSelf));
    }
}
