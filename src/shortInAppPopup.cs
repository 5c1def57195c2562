/*
 * Short purchase popup offering vehicle unlocks through products at index 8 and 6.
 */
using UnityEngine;

public class shortInAppPopup : MonoBehaviour {

    public void UnlockAllVehicles() {
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[8].ProductID);
    }//EOM
    public void Unlock2ndVehicle() {
        InappPurchaseHandler.Instance.PurchaseProduct(InappPurchaseHandler.Instance.InAppProducts[6].ProductID);
    }//EOM
    public void Check2ndVehicleUnlockedStatus() {
        // Once the second vehicle is unlocked, the popup closes and the level fail screen opens.
        if (GameDataHandler.Instance.GameData.VehicleUnlockSystem[1] == 1) { 
            gameObject.SetActive(false);
            LevelFailScript.Instance.Open();
        }
    }//EOM
}//EOC
