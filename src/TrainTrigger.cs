/*
 * When the player enters this trigger, it starts the target's movement and plays its audio, then
 * disables the box collider so it fires only once.
 */
using UnityEngine;

public class TrainTrigger : MonoBehaviour
{
    public hoMove TargetObject;

    AudioSource Source;
    // Start is called before the first frame update
    void Start()
    {
        // The audio source is taken from the target, and its mute state is set once here from the
        // sound setting.
        Source = TargetObject.GetComponent<AudioSource>();
        CheckForSound();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            TargetObject.StartMove();
            Source.Play();
            GetComponent<BoxCollider>().enabled = false;
        }

    }

    void CheckForSound()
    {
        if (GlobalVariables.Instance.CheckSoundStatus)
            Source.mute = true;
        else
            Source.mute = false;
    }
   
}
