using UnityEngine;

/// <summary>
/// Plays the run clip on a menu character preview or a store image.
/// </summary>
public class AnimationPreview : MonoBehaviour {
	Animator anim;

	void Awake () {
		anim = GetComponent<Animator> ();
	}

	public void PlayAnim()
	{
		anim.Play ("Run");
	}
}
