/*
 * Plays background music on one AudioSource and one-shot effects on another. Every effect checks
 * the sound setting, and the two music switches check the music setting. Only the first instance
 * becomes the static instance; later copies destroy themselves.
 */
using UnityEngine;

/// <summary>
/// Persists between scenes. Sound effects and music follow GM's settings each time they play.
/// </summary>
public class SoundManager : MonoBehaviour
{
   public static SoundManager instance;

   public AudioSource bgSound;
   public AudioSource audio;

   public AudioClip coin;
   public AudioClip bgMenu;
   public AudioClip bgGamePlay;
   public AudioClip gameOver;
   public AudioClip jump;
   public AudioClip collision;
   public AudioClip tnt;
   public AudioClip buy;

   /// <summary>
   /// GM stores these settings as integers, and only the value 1 counts as enabled.
   /// </summary>
   private bool soundEnable => GM.instance.GetSoundEnable() == 1;
   private bool musicEnable => GM.instance.GetMusicEnable() == 1;

   void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        print("music : "+ GM.instance.GetMusicEnable());
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void CollectCoin()
    {
        if (soundEnable)
        {
            // PlayOneShot lets overlapping effects share the same source without cutting each
            // other off.
            audio.PlayOneShot(coin);
        }
    }


    public void Menu()
    {
        // The clip is swapped even when music is off, so a later Play starts the right track.
        bgSound.clip = bgMenu;
        if (musicEnable)
        {
            bgSound.Play();
        }
    }
    public void GamePlay()
    {
        bgSound.clip = bgGamePlay;
        if (musicEnable)
        {
            bgSound.Play();
        }
    }

    /// <summary>
    /// Stop and Play act on the current clip without checking the music setting.
    /// </summary>
    public void Stop()
    {
        bgSound.Stop();
    }
    public void Play()
    {
        bgSound.Play();
    }
    //gameover sound
    public void GameOver()
    {
        if (soundEnable)
        {
            audio.PlayOneShot(gameOver);
        }
    }
    public void Jump()
    {
        if (soundEnable)
        {
            audio.PlayOneShot(jump);
        }
    }
    public void Collision()
    {
        if (soundEnable)
        {
            audio.PlayOneShot(collision);
        }
    }
    public void Explosion()
    {
        if (soundEnable)
        {
            audio.PlayOneShot(tnt);
        }
    }
    public void BuyItem()
    {
        if (soundEnable)
        {
            audio.PlayOneShot(buy);
        }
    }
}
