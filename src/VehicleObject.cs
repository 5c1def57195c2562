/*
 * Component that tags a vehicle object with its number and purchase method.
 */
using UnityEngine;

public class VehicleObject : MonoBehaviour {

	public PurchaseType Type;

	public enum PurchaseType
	{
		Cash,FShare,Videos,VideoAndCash
	}


	public int VehicleNo;


}
