/*
 * Pushes objects tagged "ball" or "Drone" upward by JumpSpeed when they enter this trigger; both
 * need a Rigidbody.
 */
using UnityEngine;

public class JumpBooster : MonoBehaviour {

	public float JumpSpeed = 700.0f;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "ball")
        {
            other.GetComponent<Rigidbody>().AddForce(Vector3.up * JumpSpeed);
        }

        else if (other.tag == "Drone")
        {
           
            other.GetComponent<Rigidbody>().AddForce(Vector3.up * JumpSpeed);
        }

    }
}
