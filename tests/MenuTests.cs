/*
 * Drives the menu and the store through click and wait commands, setting PlayerPrefs before Boot
 * to choose the starting state. The assertions read UI text, sprites, shadow colours, animator
 * states, which named objects are active, the printed sound log and the values saved afterwards.
 * Each store price label also shows state: "Select" for a bought character, "Selected" for the
 * chosen one and the cost for any other.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Start
{
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// The first child of each Buy button holds its price label.
    /// </summary>
    static Transform Price(int index) => Find("Buy" + index).transform.GetChild(0);

    /// <summary>
    /// Whole seconds since the start of 2000 in local time; the countdown tests write
    /// START_TIME_SHOW_AD on this scale.
    /// </summary>
    static int Now() => (int)(System.DateTime.Now - new System.DateTime(2000, 1, 1)).TotalSeconds;

    [Fact]
    public void MenuShowsOnlyTheChosenPreviewRunningAndFollowsTheSettings()
    {
        PlayerPrefs.SetInt(GM.PLAYER_SELECTED, 2);
        PlayerPrefs.SetInt(GM.SOUND, 0);
        Boot();
        // Of the Previews children, only the one numbered by PLAYER_SELECTED is active.
        Assert.Equal(new[] { "Preview2" }, Find("Previews").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));
        Assert.Equal("Run", Find("Preview2").GetComponent<Animator>().state);
        // With SOUND at 0 only the sound button shows its ban icon, and the menu music still
        // starts.
        Assert.True(Shown("banSound"));
        Assert.False(Shown("banMusic"));
        Assert.Contains("[sound] play bgMenu", Printed);
    }

    [Fact]
    public void StoreShowsStarsPricesTheChoiceAndViewAdsThenCloses()
    {
        PlayerPrefs.SetInt(GM.GEM, 350);
        PlayerPrefs.SetString(GM.BOUGHT_PLAYER, "0;3");
        PlayerPrefs.SetInt(GM.PLAYER_SELECTED, 3);
        Boot();
        Do("click Store");
        Assert.Equal("350", TextOf("Stars"));
        // With BOUGHT_PLAYER "0;3" and 3 chosen, 0 reads Select, 3 reads Selected, 1 and 2 cost
        // 300, and 4 and 5 cost 1200.
        Assert.Equal(new[] { "Select", "300", "300", "Selected", "1200", "1200" }, Enumerable.Range(0, 6).Select(i => Price(i).GetComponent<Text>().text));
        Assert.Equal("selected", Find("Buy3").GetComponent<Image>().sprite.name);
        Assert.Equal(new Color(1, 0.5f, 0), Price(3).GetComponent<Shadow>().effectColor);
        Assert.All(Enumerable.Range(0, 6), i => Assert.Equal("Run", Find("ShopImage" + i).GetComponent<Animator>().state));
        Assert.True(Shown("ViewAds"));
        // Before any reward has been taken, ViewAds is offered and the countdown stays hidden.
        Assert.False(Shown("CountDown"));
        Do("click Close");
        Assert.False(Shown("StorePanel"));
    }

    [Fact]
    public void CountdownTicksDownAndStillShowsAtExactlyTheWait()
    {
        int now;
        string before, after;
        do
        {
            Boot();
            now = Now();
            // The start is set one second short of the full wait, so the label reads 00:01.
            PlayerPrefs.SetInt(GM.START_TIME_SHOW_AD, now - Config.TIME_TO_WATCH_AD + 1);
            Do("click Store");
            before = TextOf("CountDown");
            // Moving the start back one more second makes the elapsed time exactly the wait; after
            // one 0.02 s frame the label must read 00:00 and ViewAds must stay hidden.
            PlayerPrefs.SetInt(GM.START_TIME_SHOW_AD, now - Config.TIME_TO_WATCH_AD);
            Do("wait 0.02");
            after = TextOf("CountDown");
            // Reopening the store must show the same 00:00.
            Do("click Close", "click Store");
        }
        while (now != Now());
        Assert.Equal(("00:01", "00:00", "00:00"), (before, after, TextOf("CountDown")));
        Assert.False(Shown("ViewAds"));

        // A reward taken yesterday, a minute later in the day than now.
        PlayerPrefs.SetInt(GM.START_TIME_SHOW_AD, Now() - 86400 + 60);
        Do("click Close", "click Store");
        // That reward is 86340 s old, well past the wait, so ViewAds is back.
        Assert.True(Shown("ViewAds"));
    }

    [Fact]
    public void BuyingSpendsAndSavesStarsThenATapSelects()
    {
        PlayerPrefs.SetInt(GM.GEM, 700);
        Boot();
        // Buy3 costs 500 here: 700 - 500 leaves 200, and character 3 becomes bought but not yet
        // chosen.
        Do("click Store", "click Buy3");
        Assert.Equal(("Select", "200"), (Price(3).GetComponent<Text>().text, TextOf("Stars")));
        Assert.Equal((200, "0;3"), (PlayerPrefs.GetInt(GM.GEM, 0), PlayerPrefs.GetString(GM.BOUGHT_PLAYER, "")));
        Assert.Contains("[sound] one shot buy", Printed);

        // A second tap on a bought character chooses it, moves "Selected" from 0 to 3 and saves 3.
        Do("click Buy3");
        Assert.Equal(("Selected", "Select"), (Price(3).GetComponent<Text>().text, Price(0).GetComponent<Text>().text));
        Assert.True(Shown("Preview3"));
        Assert.False(Shown("Preview0"));
        Assert.Equal(3, PlayerPrefs.GetInt(GM.PLAYER_SELECTED, 0));
    }

    [Fact]
    public void TooFewStarsTheChosenOneAndABoughtOneCostNothing()
    {
        PlayerPrefs.SetInt(GM.GEM, 250);
        PlayerPrefs.SetString(GM.BOUGHT_PLAYER, "0;3");
        Boot();
        // 250 stars are short of the 300 that Buy1 costs, and character 0 is already bought, so
        // neither tap spends anything.
        Do("click Store", "click Buy1", "click Buy0");
        Assert.Equal("300", Price(1).GetComponent<Text>().text);
        // Tapping the chosen character leaves it chosen.
        Do("click Buy3");
        Assert.Equal("Selected", Price(3).GetComponent<Text>().text);
        Assert.Equal((250, "0;3"), (PlayerPrefs.GetInt(GM.GEM, 0), PlayerPrefs.GetString(GM.BOUGHT_PLAYER, "")));
        Assert.DoesNotContain("one shot buy", Printed);
    }

    [Fact]
    public void RewardedVideoGivesStarsCountsThemUpAndStartsTheCountdown()
    {
        PlayerPrefs.SetInt(GM.GEM, 300);
        Boot();
        Do("click Store", "click ViewAds");
        // The saved count jumps at once from 300 to 310 while the Stars label counts up.
        Assert.Equal(310, PlayerPrefs.GetInt(GM.GEM, 0));
        Assert.Equal("You have been received 10 star", TextOf("GemSuccess"));
        Assert.False(Shown("ViewAds"));
        Assert.Equal("05:00", TextOf("CountDown"));
        Do("wait 0.5");
        // Half a second in, the label is somewhere between the two counts; by 1.1 s it reads 310.
        Assert.InRange(int.Parse(TextOf("Stars")), 301, 309);
        Do("wait 0.6");
        Assert.Equal("310", TextOf("Stars"));
        Do("wait 1.8");
        // The success message is still shown at 2.9 s and gone by 3.1 s.
        Assert.True(Shown("GemSuccess"));
        Do("wait 0.2");
        Assert.False(Shown("GemSuccess"));

        // The store stays open: a purchase spends the new total, and ViewAds is back once the wait is over.
        Do("click Buy1");
        // Buy1 spends 300 of the 310 stars.
        Assert.Equal(10, PlayerPrefs.GetInt(GM.GEM, 0));
        // Pushing the saved start back by the full wait plus one second ends the countdown within
        // one frame.
        PlayerPrefs.SetInt(GM.START_TIME_SHOW_AD, PlayerPrefs.GetInt(GM.START_TIME_SHOW_AD, 0) - Config.TIME_TO_WATCH_AD - 1);
        Do("wait 0.02");
        Assert.True(Shown("ViewAds"));
        Assert.False(Shown("CountDown"));
    }
    [Fact]
    public void SoundSwitchIsSavedAndSilencesTheNextRun()
    {
        Boot();
        Do("click Sound");
        // The sound switch saves 0, and the run started afterwards plays no jump sound.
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
        // Turning music off stops the menu track at once, and the run's track never starts.
        Assert.Contains("[sound] stop bgMenu", Printed);
        Do("click Play", "wait 1");
        Assert.DoesNotContain("play bgGamePlay", Printed);
    }
}
