/*
 * Keeps the vehicle kinematic and spins its wheels until a Player-tagged collision, then hands it
 * to physics with the player's velocity, pauses hoMove and deactivates it one second later;
 * StartAgain restores the kinematic, unhit state.
 */
using UnityEngine;

public class AiCollisionHandler : MonoBehaviour 
{

	hoMove script_hoMove;
	Rigidbody rgb_vehicle;
	/// <summary>
	/// Shared by collision, Update and the wheel methods: true stops wheel spin and ignores further
	/// Player hits.
	/// </summary>
	bool IsHitted;

	public Transform[] Wheels;
	public float WheelRotateSpeed = 350;

	void Start () 
	{
		rgb_vehicle = GetComponent <Rigidbody> ();
		script_hoMove = GetComponent <hoMove> ();
		rgb_vehicle.isKinematic = true;
	}
	

	void OnCollisionEnter (Collision _colEnter) 
	{
		if (_colEnter.gameObject.tag == "Player" && !IsHitted) 
		{
			IsHitted = true;
			rgb_vehicle.isKinematic = false;
			rgb_vehicle.useGravity = true;
			script_hoMove.Pause ();
			rgb_vehicle.velocity = _colEnter.gameObject.GetComponent <Rigidbody> ().velocity;
			// Invoke finds Deactivate by its name string, so renaming the method silently breaks
			// this call.
			Invoke ("Deactivate", 1);
		}
	}

	void Deactivate ()
	{
		gameObject.SetActive (false);
	}


	public void StartAgain ()
	{
		rgb_vehicle.isKinematic = true;
		IsHitted = false;
		script_hoMove.Resume ();
	}

	void Update ()
	{
		for (int i=0; i<Wheels.Length; i++) 
		{
			if (!IsHitted)
				Wheels [i].Rotate (WheelRotateSpeed * Time.deltaTime, 0, 0);
		}
	}

	public void StopWheels ()
	{
		IsHitted = true;
	}

	public void StartWheels ()
	{
		IsHitted = false;
	}

}
