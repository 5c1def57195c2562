/*
 * Scene names passed to SceneManager.LoadScene and stored in NextSceneToLoad.
 */
using UnityEngine;

public class SceneNames : MonoBehaviour {

    public static string Menu = "MenuNew";
    public static string VehicleSelection = "VehicleSelection";
    public static string Ingame = "GameScene";
    public static string Loading = "Loading";
}
