/*
 * Opens an external privacy page in the system browser when clicked.
 */
using UnityEngine;

public class PolicyBtnScript : MonoBehaviour {

	public void BtnClicked()
	{
		Application.OpenURL ("http://www.studio.example/privacy.html");
	}

}
