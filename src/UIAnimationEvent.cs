/*
 * Hides its own GameObject when an animation event calls PopupFadeOut.
 */
using UnityEngine;

public class UIAnimationEvent : MonoBehaviour {
	Animator anim;
	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator> ();
	}
	public void PopupFadeOut()
	{
		gameObject.SetActive (false);
	}
}
