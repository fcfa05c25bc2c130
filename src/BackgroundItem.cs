/*
 * Places a pooled background object just past the camera's right side, and once it goes off-screen
 * behind the camera, deactivates it and returns it to the spawner pool.
 */
using UnityEngine;



public class BackgroundItem : MonoBehaviour {

    private Camera mainCamera;

    // Use this for initialization
    void Start () {
        mainCamera = Camera.main;
    }

    public void SetPosition() {
        float y = 0;
        if (gameObject.tag == Config.HOUSE_TAG)
            y = Random.Range(2.3f, 3);
        else
            y = Random.Range(0.5f, 1.5f);
        // x is twice the orthographicSize ahead of the camera centre, so the item spawns
        // off-screen to the right.
        transform.position = new Vector2(mainCamera.transform.position.x + mainCamera.orthographicSize * 2, y);
    }

    private void OnBecameInvisible()
    {
        if (mainCamera != null) {
            // Only items left of the camera are recycled.
            if (transform.position.x < mainCamera.transform.position.x) {
                gameObject.SetActive(false);
                Spawner.instance.AddBackgroundItemToPool(gameObject);
            }        
        }
    }

}
