using UnityEngine;

/// <summary>
/// Course-select manager on the "ScriptMa" object; the loading panel starts hidden and holds the
/// "LoadingText" that HoleSelectUI updates.
/// </summary>
public class HoleSelectMa : MonoBehaviour {
	public GameObject LoadingPanel;

	public void ActiveLoadingPanel(){
		LoadingPanel.SetActive(true);
	}
}
