/*
 * Keeps the camera at a fixed horizontal offset from the player, with y held at 0.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public Transform player;
    Vector3 offset;

    private void Awake()
    {
        // player must be assigned before Awake runs.
        offset = this.transform.position - player.position;
    }

    // Update is called once per frame
    void Update () {
        transform.position = new Vector3 (player.position.x + offset.x, 0, offset.z);
	}
}
