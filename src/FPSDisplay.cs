/*
 * Draws a frame-time and FPS readout with IMGUI, computed from a smoothed delta time.
 */
using UnityEngine; 

public class FPSDisplay : MonoBehaviour {
    private float deltaTime = 0.0f;

    void Update() {
        // Exponential moving average: each frame moves 10% toward the new delta, so 0.02 followed
        // by 0.03 gives 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI() {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(250, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // Font size is 8% of screen height with integer division, so 1080 px gives 86.
        style.fontSize = h * 8 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
