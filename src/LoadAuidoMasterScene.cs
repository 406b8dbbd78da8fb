using UnityEngine;

public class LoadAuidoMasterScene : MonoBehaviour {

	void Awake(){

		// Loads the shared audio scene only once, so returning to this scene does not duplicate
		// it.
		if (GameObject.Find ("MasterAudio") == null) {
			Application.LoadLevelAdditive ("AudioMaster");
		}
	}

	void Start(){
		// Keeps the audio objects alive across scene loads; this requires the additive load to
		// have created them by Start.
		DontDestroyOnLoad( GameObject.Find("MasterAudio") );
		DontDestroyOnLoad( GameObject.Find("PlaylistController") );
	}


	// Update is called once per frame
	void Update () {
	
	}
}
