/*
 * Finds the player's car controller through the object tagged Player.
 */
using UnityEngine;

public class SettingSpeed : MonoBehaviour
{
    private RCC_CarControllerV3 RccCarControlScript;
    private RCC_CameraConfig RccCameraConfigScript;



    private void Awake()
    {

    }
    private void Cal()
    {
        // If no active object is tagged Player, the lookup returns null and GetComponent throws.
        RccCarControlScript = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();
    }
}
