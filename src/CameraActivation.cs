/*
 * Finds the camera tagged EnemydialogCam on start and enables it; CameraActivationMethod toggles
 * that camera on or off later.
 */
using UnityEngine;

public class CameraActivation : MonoBehaviour
{
    public GameObject Dcamera;

    void Start()
    {
        Dcamera = GameObject.FindGameObjectWithTag("EnemydialogCam");
        CameraActivationMethod(true);
    }

    public void CameraActivationMethod(bool status)
    {
        Dcamera.transform.GetComponent<Camera>().enabled = status;
    }

}
