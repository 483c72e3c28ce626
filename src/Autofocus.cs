using UnityEngine;
using Vuforia;

/// <summary>
/// Requests continuous autofocus from the Vuforia camera at startup.
/// </summary>
public class Autofocus : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        bool success = CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        // A false result means the mode is not supported; only a log line follows.
        if (!success)
            Debug.Log("Failed to set focus mode (unsupported mode).");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
