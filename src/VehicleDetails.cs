/*
 * Serializable per-vehicle data holding name, price, type and three stats shown as 0–1 Inspector
 * sliders.
 */
using UnityEngine;

[System.Serializable]
class VehicleDetails
{
    public string VehicleName;

    [Range(0,1)]
    public float TopSpeed;
    
    [Range(0,1)]
    public float Acceleration;
    
    [Range(0,1)]
    public float Handling;

    public int VehiclePrice;

    public vehicleType vehicleType;
}
