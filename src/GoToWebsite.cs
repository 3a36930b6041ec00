/*
 * Opens the URL in m_WebLink through Application.OpenURL whenever GoToLink is invoked.
 */
using UnityEngine;

public class GoToWebsite : MonoBehaviour {

	public string m_WebLink;

	public void GoToLink() {
		Application.OpenURL(m_WebLink);
	}
}
