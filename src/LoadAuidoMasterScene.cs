using UnityEngine;
using System.Collections;

public class LoadAuidoMasterScene : MonoBehaviour {

	void Awake(){

		// Loads the shared audio scene only once, so returning to this scene does not duplicate
		// it.
		if (GameObject.Find ("MasterAudio") == null) {
			Application.LoadLevelAdditive ("AudioMaster");
		}
	}

	IEnumerator Start(){
		// Keeps the audio objects alive across scene loads; waits a frame, as the additive load
		// creates them on the next frame.
		yield return null;
		DontDestroyOnLoad( GameObject.Find("MasterAudio") );
		DontDestroyOnLoad( GameObject.Find("PlaylistController") );
	}


	// Update is called once per frame
	void Update () {
	
	}
}
