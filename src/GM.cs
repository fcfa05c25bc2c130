/*
 * Keeps a single persistent GM that caches player progress and settings and stores each in
 * PlayerPrefs. Every getter reads its key if present, or otherwise writes a default through the
 * matching setter, so the first read also creates the key. Each setter updates its cached field
 * and writes PlayerPrefs straight away. The selected player falls back to the first entry of the
 * semicolon-separated bought-player list, which itself defaults to "0".
 */
using UnityEngine;

public class GM : MonoBehaviour {

    /// <summary>
    /// Set by the first GM to run Awake; any later copy destroys itself and leaves this unchanged.
    /// </summary>
    public static GM instance;
    [HideInInspector]
    public int count;
    /// <summary>
    /// PlayerPrefs key names; renaming one makes data saved under the old key unreachable.
    /// </summary>
    public static string GEM = "GEM";
    public static string BEST_SCORE = "BEST_SCORE";
    public static string PLAYER_SELECTED = "PLAYER_SELECTED";
    public static string BOUGHT_PLAYER = "BOUGHT_PLAYER";
    public static string SOUND = "SOUND";
    public static string MUSIC = "MUSIC";
    public static string RATE = "RATE";
    public static string SHOW_RATE = "SHOW_RATE";
    public static string START_TIME_SHOW_AD = "START_TIME";

    /// <summary>
    /// Cached copies of the stored values, refreshed by every getter and setter.
    /// </summary>
    private int currentGem;
    private int bestScore;
    private int playerSelected;
    private string listPlayerBought;
    private int soundEnable;
    private int musicEnable;
    private int rateCount;
    private int showRate;
    private int startTime;

    private void Awake()
    {
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
            // Lets the surviving instance carry across scene loads.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject); //mata o objeto pra evitar duplicidade
        }
    }

    public int GetGem()
    {
        // The default passed to GetInt is never used, since HasKey was already checked; a missing
        // key goes to SetGem(0) instead, which stores it.
        if (PlayerPrefs.HasKey(GEM))
        {
            currentGem = PlayerPrefs.GetInt(GEM, 0);
        }
        else
        {
            SetGem(0);
        }
        return currentGem;
    }
    public void SetGem(int value)
    {
        currentGem = value;
        PlayerPrefs.SetInt(GEM, currentGem);
    }

    public int GetBestScore()
    {
        if (PlayerPrefs.HasKey(BEST_SCORE))
        {
            bestScore = PlayerPrefs.GetInt(BEST_SCORE, 0);
        }
        else
        {
            SetBestScore(0);
        }

        return bestScore;
    }
    public void SetBestScore(int value)
    {
        bestScore = value;
        PlayerPrefs.SetInt(BEST_SCORE, bestScore);
    }

    public int GetPlayerSelected()
    {
        if (PlayerPrefs.HasKey(PLAYER_SELECTED))
        {
            playerSelected = PlayerPrefs.GetInt(PLAYER_SELECTED, 0);
        }
        else
        {
            // With no saved selection, picks the first bought id: "0;3;5" splits to ["0","3","5"]
            // and selects 0. int.Parse throws if that first entry is not a whole number.
            string[] listPlayer = instance.GetBoughtPlayer().Split(';');
            SetPlayerSelected(int.Parse(listPlayer[0]));
        }

        return playerSelected;
    }
    public void SetPlayerSelected(int value)
    {
        playerSelected = value;
        PlayerPrefs.SetInt(PLAYER_SELECTED, playerSelected);
    }

    public string GetBoughtPlayer()
    {
        if (PlayerPrefs.HasKey(BOUGHT_PLAYER))
        {
            // Bought ids are kept as one semicolon-separated string, defaulting to the single id
            // "0".
            listPlayerBought = PlayerPrefs.GetString(BOUGHT_PLAYER, "0");
        }
        else
        {
            SetPlayerBought("0");
        }

        return listPlayerBought;
    }
    public void SetPlayerBought(string value)
    {
        listPlayerBought = value;
        PlayerPrefs.SetString(BOUGHT_PLAYER, listPlayerBought);
    }

    public int GetSoundEnable()
    {
        // Stored as an int that defaults to 1 when unset; callers decide which values mean on or
        // off.
        if (PlayerPrefs.HasKey(SOUND))
        {
            soundEnable = PlayerPrefs.GetInt(SOUND, 1);
        }
        else
        {
            SetSoundEnable(1);
        }
        return soundEnable;
    }
    public void SetSoundEnable(int value)
    {
        soundEnable = value;
        PlayerPrefs.SetInt(SOUND, soundEnable);
    }

    public int GetMusicEnable()
    {
        if (PlayerPrefs.HasKey(MUSIC))
        {
            musicEnable = PlayerPrefs.GetInt(MUSIC, 1);
        }
        else
        {
            SetMusicEnable(1);
        }
        return musicEnable;
    }
    public void SetMusicEnable(int value)
    {
        musicEnable = value;
        PlayerPrefs.SetInt(MUSIC, musicEnable);
    }

    public int GetRateCount()
    {
        // Like the two keys after it, defaults to 1 on first read.
        if (PlayerPrefs.HasKey(RATE))
        {
            rateCount = PlayerPrefs.GetInt(RATE, 1);
        }
        else
        {
            SetRateCount(1);
        }
        return rateCount;
    }
    public void SetRateCount(int value)
    {
        rateCount = value;
        PlayerPrefs.SetInt(RATE, rateCount);
    }

    public int GetShowRate()
    {
        if (PlayerPrefs.HasKey(SHOW_RATE))
        {
            showRate = PlayerPrefs.GetInt(SHOW_RATE, 1);
        }
        else
        {
            SetShowRate(1);
        }
        return showRate;
    }
    public void SetShowRate(int value)
    {
        showRate = value;
        PlayerPrefs.SetInt(SHOW_RATE, showRate);
    }

    public int GetStartTime()
    {
        // This key's stored name is "START_TIME", which differs from the constant's name.
        if (PlayerPrefs.HasKey(START_TIME_SHOW_AD))
        {
            startTime = PlayerPrefs.GetInt(START_TIME_SHOW_AD, 1);
        }
        else
        {
            SetStartTime(1);
        }
        return startTime;
    }
    public void SetStartTime(int value)
    {
        startTime = value;
        PlayerPrefs.SetInt(START_TIME_SHOW_AD, startTime);
    }
}
