/*
 * Leapfrogs two background tiles: once this tile's right end falls more than endOffset behind the
 * player, it jumps ahead of the other tile.
 */
using UnityEngine;

public class BackgroundRepeat : MonoBehaviour {

	public Transform otherBg;

	private Transform player;
	/// <summary>
	/// Half a tile's width, so halfLength * 2 places the tiles edge to edge.
	/// </summary>
	float halfLength = 9.9f;
	private float endOffset = 8f;
	// Use this for initialization
	void Start () {
		
		player = GameObject.FindGameObjectWithTag (Config.PLAYER_TAG).transform;
	}
	
	// Update is called once per frame
	void Update () {
		MoveBg ();
	}

	void MoveBg() {
		if (transform.position.x + halfLength < player.transform.position.x - endOffset) {
			transform.position = new Vector2 (otherBg.position.x + halfLength * 2, otherBg.position.y);
		}
	}
}
