using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Run scene state: starts the run at once, keeps the star text and ends the run on a hit.
/// </summary>
public class GamePlayController : MonoBehaviour
{
    public static GamePlayController instance;
    [HideInInspector]
    public Config.GameState gameState;
    public Text gemText;

    void Awake()
    {
        instance = this;
    }

    // The spawn loops check the state on their first wait, so the run begins here.
    void Start()
    {
        gameState = Config.GameState.Playing;
        SoundManager.instance.GamePlay();
        PlayerController.instance.Run();
        gemText.text = GM.instance.GetGem().ToString();
    }

    /// <summary>
    /// The player has saved the gem already; the text shows the new total.
    /// </summary>
    public void CollectGem()
    {
        gemText.text = GM.instance.GetGem().ToString();
    }

    /// <summary>
    /// Called by obstacles and bombs: the player dies and the music gives way to the game-over sound.
    /// </summary>
    public void GameOver()
    {
        gameState = Config.GameState.GameOver;
        PlayerController.instance.Die();
        SoundManager.instance.Stop();
        SoundManager.instance.GameOver();
    }

    public float getSpeedBonus()
    {
        return Config.SPEED_BONUS;
    }
}
