using UnityEngine;

public class CloseApp : MonoBehaviour {
    #region Instance Methods
    // Update is called once per frame
    void Update() {
        // Unity also raises Escape for the Android back button. Quit does nothing in the Editor.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
    #endregion
}
