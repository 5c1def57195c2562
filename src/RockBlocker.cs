/*
 * Drops a held rock when the player enters this trigger: the rock's rigidbody is released to
 * physics, its sound plays, and the trigger turns itself off.
 */
using UnityEngine;

public class RockBlocker : MonoBehaviour
{
    public Rigidbody Rock = null;
    AudioSource Source = null;
	void Start ()
    {
       
        if (Rock.GetComponent<AudioSource>())
        {
            Source = Rock.GetComponent<AudioSource>();
        }
        CheckForSound();
    }
	void OnTriggerEnter(Collider other)
    {
        if (other.tag=="Player")
        {
            if (Rock)
            {
                Rock.isKinematic = false;
            }
            Source.Play();
            // Disabling the box collider stops the drop and the sound from firing again.
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    void CheckForSound()
    {
        if (GlobalVariables.Instance.CheckSoundStatus)
        {
            Source.mute = true;
        }
        else {
            Source.mute = false;
        }
    }

}
