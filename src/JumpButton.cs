/*
 * Makes the player jump as soon as this UI element is pressed, using the player found by tag once
 * at startup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpButton : MonoBehaviour, IPointerDownHandler
{
    private GameObject player;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag(Config.PLAYER_TAG);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        player.GetComponent<PlayerController>().Jump();
    }

}
