/*
 * Ends the run when the player touches this bomb: an explosion spawns where the bomb was, the bomb
 * is hidden and the explosion sound plays.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject explosionPrefab;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == Config.PLAYER_TAG)
        {
            Instantiate(explosionPrefab, transform.position,
                        Quaternion.identity);
            gameObject.SetActive(false);
            GamePlayController.instance.GameOver();

            SoundManager.instance.Explosion();
        }
    }
}
