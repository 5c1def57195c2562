/*
 * While the player's vehicle is inside this trigger, the third-person camera uses WantedDistance
 * and WantedHeight, and leaving restores the values saved on entry.
 */
using UnityEngine;

public class ChangeCameraAngle : MonoBehaviour {


	[SerializeField]	RCC_Camera  rCC_Camera ;
	float previousDistance;
	float previousHeight;

	[SerializeField]float WantedHeight, WantedDistance;

	void OnTriggerEnter (Collider other) {
        if (other.transform.root.CompareTag("Player") && rCC_Camera) {

			// These are saved at the latest entry, so exiting restores whatever was in effect at
			// that moment.
			previousDistance = rCC_Camera.TPSDistance;
			previousHeight = rCC_Camera.TPSHeight;
            rCC_Camera.TPSDistance = WantedDistance;
            rCC_Camera.TPSHeight = WantedHeight;

        }

	}

	void OnTriggerExit (Collider other) {
        if (other.transform.root.CompareTag("Player") && rCC_Camera)
        {
            rCC_Camera.TPSDistance = previousDistance;
            rCC_Camera.TPSHeight = previousHeight;
        }
	}
}
