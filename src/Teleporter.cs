/*
 * Moves any object tagged "ball" that enters this trigger to Teleporter_Out's position and
 * rotation. Only the transform changes, so its Rigidbody keeps its velocity.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {

    public Transform Teleporter_Out;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "ball")
        {
            other.transform.position = Teleporter_Out.position;
            other.transform.rotation = Teleporter_Out.rotation;
        }
    }
}
