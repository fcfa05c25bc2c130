/*
 * Plays the run animation on this object's Animator, clears the player's jump flag if it is set,
 * and turns on the smoke object 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationEvent : MonoBehaviour {

	Animator anim;
	public GameObject smoke;
	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator> ();	
	}

	public void Run()
	{
		anim.Play ("Run");
		StartCoroutine (_DelaySmoke ());
		if(PlayerController.instance.didJump)
		{
			PlayerController.instance.didJump = false;
		}
	}

	public void SetSmokeActive(bool v)
	{
		smoke.SetActive (v);
	}

	IEnumerator _DelaySmoke()
	{
		yield return new WaitForSeconds (0.2f);
		SetSmokeActive (true);
	}
}
