/*
 * Represents a single checkpoint. When the player's vehicle first enters it, it tells its manager
 * to advance, becomes the offroad save point, plays the checkpoint sound and hides its pipe.
 */
using UnityEngine;

public class CheckPointObject : MonoBehaviour
{
	[HideInInspector] public CheckPointManager CPM;
	[SerializeField] private MeshRenderer Pipe;
	public BoxCollider _collider;

	private bool TriggerActivated;
	private void OnTriggerEnter(Collider other)
	{
		// TriggerActivated makes each checkpoint count only once, even if the player re-enters it.
		if(other.transform.root.CompareTag("Player") && !TriggerActivated) {
			TriggerActivated = true;
			CPM.CheckForLevelComplete();
			if(OffroadGameManager.Instance) { OffroadGameManager.Instance.SavePoint = this.transform; }
			if(TruckRacingSoundmanager.Instance) { TruckRacingSoundmanager.Instance.CheckPointSource.Play(); }
			Pipe.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Green marks the active checkpoint and cyan the upcoming one.
	/// </summary>
	public void ChangeColor(bool makeItCyan = false)
	{
		if(makeItCyan){
			Pipe.material.SetColor("_TintColor", Color.cyan);
		}
        else {
			Pipe.material.SetColor("_TintColor", Color.green);
		}
	}
}
