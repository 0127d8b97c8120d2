/*
 * When a collider tagged ball enters, makes its rigidbody kinematic, zeroes its velocity and has
 * its BallBehaviour restart from out of bounds.
 */
using UnityEngine;

public class GameOverTrigger : MonoBehaviour 
{
	void OnTriggerEnter (Collider ball) 
	{
		BallBehaviour ballBehaviour = ball.GetComponent <BallBehaviour> ();

		if (ball.gameObject.tag == "ball") {
			
			ball.GetComponent <Rigidbody> ().isKinematic = true;

			ballBehaviour.cachedRigidbody.velocity = Vector3.zero;

			ballBehaviour.ActiveResterfromOutofBounds ();
		}
	}
}
