/*
 * Shows frame time and frame rate computed from a smoothed delta time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    float msec;
    float fps;

    void Update()
    {
        // An exponential moving average that moves 10% toward each new frame time. Steady 0.02 s
        // frames settle at 20.0 ms (50 fps).
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        msec = deltaTime * 1000.0f;
        fps = 1.0f / deltaTime;
        GetComponent<Text>().text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }
}
