using UnityEngine;

/// <summary>
/// Hides the tutorial canvas at start when optionAr[2] is 1.
/// </summary>
public class Tutorial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (ParameterMa.optionAr [2] == 1) {
			// GameObject.Find cannot see inactive objects, so the canvas must start active.
			GameObject.Find ("TutorialCanvas").SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EndTutorial(){
		MasterAudio.PlaySound("ButtonSE");
		GameObject.Find("TutorialCanvas").SetActive(false);
	}
}
