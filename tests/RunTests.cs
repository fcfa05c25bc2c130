/*
 * Starts runs from the menu and checks movement, spawning, pooling, jumping, pickups and the end
 * of a run, mostly by moving game time on with wait commands. Pooled obstacles and items count as
 * parked when they sit below y -10. The commands jump and land act on the player, while gem, hit
 * and bomb go through DoWhenInView, which repeats them until what they touch is in view.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : Start
{
    static Transform[] Obstacles => Find("Obstacles").transform.Cast<Transform>().ToArray();

    static PlayerController Player => Find("Player").GetComponent<PlayerController>();

    /// <summary>
    /// Anything below y -10 counts here as parked in the pool.
    /// </summary>
    static bool Parked(Transform item) => item.position.y < -10;

    void Play()
    {
        Boot();
        // 0.1 s is long enough for the loading bar to finish and the run to start, as the first
        // test below shows.
        Do("click Play", "wait 0.1");
    }

    [Fact]
    public void PlayShowsTheLoadingBarThenTheRunWithGmAndSoundManagerCarriedOver()
    {
        Boot();
        var gm = GM.instance;
        var sound = SoundManager.instance;
        Do("click Play", "wait 0.04");
        float first = Find("Slider").GetComponent<Slider>().value;
        Do("wait 0.02");
        // At 0.04 s the bar is at 0.1 or more, and one more 0.02 s frame raises it by at least
        // another 0.1.
        Assert.InRange(first, 0.1f, Find("Slider").GetComponent<Slider>().value - 0.1f);
        Do("wait 0.04");
        // By 0.1 s the menu is gone and the run is shown, yet GM and SoundManager are still the
        // same objects as in the menu.
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("Player"));
        Assert.Same(gm.gameObject, Engine.Active().Single(g => g.name == "GM"));
        Assert.Same(sound.gameObject, Engine.Active().Single(g => g.name == "SoundManager"));
    }

    [Fact]
    public void RunStartsWithTheChosenCharacterRunningAndTheSavedStars()
    {
        PlayerPrefs.SetInt(GM.GEM, 7);
        Play();
        var gfx = Find("Player").transform.GetChild(0);
        // The default character 0 is placed 0.2 below the player's origin.
        Assert.Equal(("Character0(Clone)", -0.2f), (gfx.gameObject.name, gfx.localPosition.y));
        // The run starts at five times the speed bonus.
        Assert.Equal(5 * Config.SPEED_BONUS, Player.speed);
        Assert.Equal(Config.GameState.Playing, GamePlayController.instance.gameState);
        Assert.Contains("[sound] play bgGamePlay", Printed);
        Assert.Equal("Run", gfx.GetComponent<Animator>().state);
        Assert.True(Shown("Smoke"));
        Assert.Equal("7", Find("Stars").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(2, -0.2f, 10)]
    [InlineData(3, 0.1f, 9)]
    [InlineData(4, 0.1f, 11)]
    public void JumpForceAndHeightFollowTheCharacter(int character, float y, float force)
    {
        // The saved character sets both the model's offset and the upward jump speed: 2 gives -0.2
        // and 10, 3 gives 0.1 and 9, 4 gives 0.1 and 11.
        PlayerPrefs.SetInt(GM.PLAYER_SELECTED, character);
        Play();
        Do("jump");
        Assert.Equal(y, Find("Player").transform.GetChild(0).localPosition.y);
        Assert.Equal(force, Find("Player").GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void PlayerRunsRightFollowedByTheCameraOverLeapfroggingTilesAndSpinningBlades()
    {
        Play();
        float start = Find("Player").transform.position.x;
        Do("wait 3");
        var player = Find("Player").transform.position;
        // The player moves 7.5 units a second, so 3 s puts it 22.5 ahead of where it started.
        Assert.Equal(start + 3 * 7.5f, player.x, 0.01f);
        var camera = Find("Main Camera").transform.position;
        // The camera trails the player by at most 0.2 and keeps y at 0.
        Assert.InRange(camera.x, player.x - 0.2f, player.x);
        Assert.Equal(0, camera.y);
        // After 3 s the two background tiles sit one width of 19.8 apart, at 19.8 and 39.6.
        Assert.Equal(new[] { 39.6f, 19.8f }, Engine.Active().Where(g => g.name == "Background").Select(g => g.transform.position.x));
        // In 3 s every blade has turned past 500 degrees.
        Assert.All(Engine.Active().Select(g => g.GetComponent<Blade3Script>()).Where(b => b != null), b => Assert.True(b.transform.localEulerAngles.z > 500));
    }

    [Fact]
    public void ItemsAndObstaclesAppearAheadAndGoBackToThePoolBehind()
    {
        Play();
        Do("wait 0.5");
        var items = Find("Items").transform.Cast<Transform>().Where(i => !Parked(i)).ToArray();
        // After 0.5 s, two to five items are out of the pool: houses sit 2.3 to 3 high, the others
        // 0.5 to 1.5, and all are more than 6 ahead of the camera.
        Assert.InRange(items.Length, 2, 5);
        Assert.All(items, i => Assert.InRange(i.position.y, i.gameObject.tag == Config.HOUSE_TAG ? 2.3f : 0.5f, i.gameObject.tag == Config.HOUSE_TAG ? 3 : 1.5f));
        Assert.All(items, i => Assert.True(i.position.x > Find("Main Camera").transform.position.x + 6));

        Do("wait 2.6");
        // An x below 100 marks an obstacle as placed in the run.
        var spawned = Obstacles.Where(o => o.position.x < 100).ToArray();
        Assert.NotEmpty(spawned);
        Assert.All(spawned, o => Assert.Equal(o.GetComponent<ObstacleHolder>().posY, o.position.y));
        Assert.All(spawned, o => Assert.True(o.position.x > Find("Player").transform.position.x));

        // After 13.1 s in all, some obstacles and items are back in the pool; no active obstacle
        // lags more than 20.2 behind the camera, and no placed background item more than 9.1.
        Do("wait 10");
        var camera = Find("Main Camera").transform.position.x;
        Assert.Contains(Obstacles, o => !o.gameObject.activeSelf);
        Assert.All(Obstacles.Where(o => o.gameObject.activeSelf), o => Assert.True(o.position.x >= camera - 20.2f));
        Assert.Contains(Find("Items").transform.Cast<Transform>(), i => !i.gameObject.activeSelf);
        Assert.All(Engine.Active().Where(g => g.GetComponent<BackgroundItem>() != null && !Parked(g.transform)), g => Assert.True(g.transform.position.x >= camera - 9.1f));
    }

    [Fact]
    public void AnObstacleInPlayStaysWhereItIsUntilItGoesBack()
    {
        Play();
        // Where each obstacle stood a moment ago; one spawned from its parking place may move.
        var last = Obstacles.ToDictionary(o => o, o => o.position);
        // 3000 steps of 0.1 s cover 300 s of play.
        for (int i = 0; i < 3000; i++)
        {
            float camera = Find("Main Camera").transform.position.x;
            Do("wait 0.1");
            // Only obstacles that were active, not parked and less than 19 behind the camera when
            // the step began must keep their x; the margin leaves out rows about to go back to the
            // pool.
            Assert.All(Obstacles.Where(o => o.gameObject.activeSelf && last[o].y > -10 && last[o].x > camera - 19), o => Assert.Equal(last[o].x, o.position.x));
            last = Obstacles.ToDictionary(o => o, o => o.position);
        }
    }

    [Fact]
    public void CollectedGemsShowAgainWhenTheRowGoesBackToThePool()
    {
        Play();
        DoWhenInView("gem");
        // Collecting one gem hides it inside its row, and Single finds that one row.
        var row = Obstacles.Single(r => r.gameObject.activeSelf && r.Cast<Transform>().Any(g => !g.gameObject.activeSelf));
        // Once the row returns to the pool, all of its gems are active again.
        WaitFor(() => !row.gameObject.activeSelf);
        Assert.All(row.Cast<Transform>(), g => Assert.True(g.gameObject.activeSelf));
    }

    [Fact]
    public void JumpOnceInTheAirThenLandToRunAgain()
    {
        Play();
        var gfx = Find("Player").transform.GetChild(0);
        // A second jump in the air has no effect: there is only one jump sound and the velocity
        // stays at 10.
        Do("jump", "jump");
        Assert.Equal("Jump", gfx.GetComponent<Animator>().state);
        Assert.False(Shown("Smoke"));
        Assert.Single(Printed.Split("one shot jump").Skip(1));
        Assert.Equal(10, Find("Player").GetComponent<Rigidbody2D>().velocity.y);

        // After landing, the run animation is back within 0.18 s, but the smoke shows only after a
        // further 0.02 s.
        Do("land", "wait 0.18");
        Assert.Equal("Run", gfx.GetComponent<Animator>().state);
        Assert.False(Shown("Smoke"));
        Do("wait 0.02");
        Assert.True(Shown("Smoke"));
        Do("jump");
        Assert.True(Player.didJump);
        // Back on the ground a jump works again and plays the second jump sound.
        Assert.Equal(2, Printed.Split("one shot jump").Length - 1);
    }

    [Fact]
    public void GemIsCountedSavedAndHidden()
    {
        Play();
        DoWhenInView("gem");
        // The gem adds one to the saved count and the label, hides exactly one gem and plays the
        // coin sound.
        Assert.Equal(1, PlayerPrefs.GetInt(GM.GEM, 0));
        Assert.Equal("1", Find("Stars").GetComponent<Text>().text);
        Assert.Single(Obstacles.Where(o => o.gameObject.activeSelf).SelectMany(o => o.Cast<Transform>()), g => !g.gameObject.activeSelf);
        Assert.Contains("[sound] one shot coin", Printed);
    }

    [Fact]
    public void ObstacleEndsTheRunAndTheSpawning()
    {
        Play();
        DoWhenInView("hit");
        Assert.Equal(Config.GameState.GameOver, GamePlayController.instance.gameState);
        Assert.Equal("Die", Find("Player").transform.GetChild(0).GetComponent<Animator>().state);
        // The log order is fixed: the game music stops, then the game-over sound plays, then the
        // collision sound.
        Assert.Contains("[sound] stop bgGamePlay\n[sound] one shot gameOver\n[sound] one shot collision", Printed);

        Do("wait 0.2");
        // From 0.2 s after the hit, no active object moves during the next 5 s, so spawning and
        // scrolling have stopped.
        var before = Engine.Active().Select(g => g.transform.position).ToArray();
        Do("wait 5");
        Assert.Equal(before, Engine.Active().Select(g => g.transform.position));
    }

    [Fact]
    public void BombExplodesAndEndsTheRun()
    {
        Play();
        DoWhenInView("bomb");
        var explosion = Find("Explosion(Clone)").transform.position;
        // The explosion appears at the bomb's position, and the bomb itself is deactivated.
        Assert.Contains(Obstacles, o => o.GetComponent<Bomb>() != null && !o.gameObject.activeSelf && o.position.Equals(explosion));
        Assert.Equal(Config.GameState.GameOver, GamePlayController.instance.gameState);
        Assert.Contains("[sound] one shot tnt", Printed);
    }
}
