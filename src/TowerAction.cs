/*
 * Base for tower actions. It calls Clicked only for UI clicks on its own object while enabledIcon
 * is active.
 */
using UnityEngine;

public class TowerAction : MonoBehaviour {

	public GameObject enabledIcon;

	void OnEnable()
	{
		EventManager.StartListening ("UserUiClick", UserUiClick);
	}

	void OnDisable()
	{
		EventManager.StopListening ("UserUiClick", UserUiClick);
	}

	private void UserUiClick(GameObject obj, string param)
	{
		if (obj == gameObject && enabledIcon.activeSelf)
		{
			Clicked();
		}
	}

	protected virtual void Clicked()
	{

	}
}
