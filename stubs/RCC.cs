// Stand-in for the Realistic Car Controller parts the scripts call: the camera's third-person
// distance and height, and the mobile buttons' play-area canvas and wrong-way image.
using UnityEngine;
using UnityEngine.UI;

public class RCC_Camera : MonoBehaviour
{
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;
}

public class RCC_MobileButtons : MonoBehaviour
{
    public static RCC_MobileButtons Instance;
    public Canvas PlayAreaCanvas;
    public Image WrongWayImg;

    void Awake()
    {
        Instance = this;
    }
}
