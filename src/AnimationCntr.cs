/*
 * Plays a character's animator states: walking, standing, dying, getting up, being hit, dancing
 * and shooting. It sits on the character beside its Animator.
 */
using UnityEngine;

public class AnimationCntr : MonoBehaviour {

	public void WalkPlay(){
		GetComponent<Animator>().Play("walk");
	}

	public void IdlePlay(){
		GetComponent<Animator>().Play("idle");
	}

	public void DeathPlay(){
		GetComponent<Animator>().Play("death");
	}

	public void GetUp(){
		GetComponent<Animator>().Play("getup");
	}

	public void HitPlaying(){
		GetComponent<Animator>().Play("hit");
	}

	public void SexyDancePlay(){
		GetComponent<Animator>().Play("sexy_dance");
	}

	public void ShootingPlay(){
		GetComponent<Animator>().Play("shooting");
	}
}
