/*
 * Runs the title screen. Start loads saved data and shows the total score; once the audio objects
 * exist, the music starts and the saved volumes are applied to the sliders and the mixer. Slider
 * callbacks write volumes back into optionAr, the tutorial buttons set optionAr[2], and OptionEnd
 * saves to disk.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	bool startBGM = false;
	public GameObject BGMSlider;
	public GameObject SESlider;
	public GameObject OptionPanel;
	public GameObject TotalScore;
	public GameObject ON;
	public GameObject OFF;
	UnityEngine.UI.Text totalScoreText;

	// Use this for initialization
	void Start () {
		// Load must run before TotalScore and the tutorial colors, since both read the arrays it
		// fills.
		SysJWD.Load();
		totalScoreText = TotalScore.GetComponent<UnityEngine.UI.Text>();
		totalScoreText.text = ParameterMa.TotalScore().ToString();
		TutorialButtonColor();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once rather than in Start, on the first frame that the AudioMaster scene, loaded
		// additively in Awake, exists.
		if(!startBGM && GameObject.Find ("PlaylistController") != null){
			SysJWD.BGMPlay("aomido_eikokusoukou");
			BGMSlider.GetComponent<UnityEngine.UI.Slider>().value = ParameterMa.optionAr[0];
			SESlider.GetComponent<UnityEngine.UI.Slider>().value = ParameterMa.optionAr[1];
			// Stored values are percentages from 0 to 100, and dividing by 100f gives a volume
			// from 0 to 1, so the default 80 becomes 0.8.
			PersistentAudioSettings.MusicVolume = ParameterMa.optionAr[0] / 100f;
			PersistentAudioSettings.MixerVolume = ParameterMa.optionAr[1] / 100f;
			startBGM = true;
		}
	}
    
	public void CourseSelectButton(string name){
		MasterAudio.PlaySound("ButtonSE");
		Application.LoadLevel(name);
	}

	public void OptionButton(){
		MasterAudio.PlaySound("ButtonSE");
		OptionPanel.SetActive(true);
	}

	public void BGMVolume(){
		// The slider value is truncated to an int before it is stored, so 55.9 becomes 55; it
		// reaches disk only when OptionEnd calls Save.
		ParameterMa.optionAr[0] = (int)BGMSlider.GetComponent<UnityEngine.UI.Slider>().value;
		PersistentAudioSettings.MusicVolume = ParameterMa.optionAr[0] / 100f;
	}

	public void SEVolume(){
		ParameterMa.optionAr[1] = (int)SESlider.GetComponent<UnityEngine.UI.Slider>().value;
		PersistentAudioSettings.MixerVolume = ParameterMa.optionAr[1] / 100f;
	}

	public void Tutorial(int num){
		MasterAudio.PlaySound("ButtonSE");
		ParameterMa.optionAr [2] = num;
		TutorialButtonColor();
	}
	
	void TutorialButtonColor(){
		ON.GetComponent<UnityEngine.UI.Button>().image.color = new Color(1,1,1,1);
		OFF.GetComponent<UnityEngine.UI.Button>().image.color = new Color(1,1,1,1);
		// A value of 0 highlights ON and 1 highlights OFF; both start white, so only one of them
		// is highlighted at a time.
		if (ParameterMa.optionAr [2] == 0) {
			ON.GetComponent<UnityEngine.UI.Button>().image.color = new Color(255/255f, 204/255f, 0.44f, 1);
		}
		if( ParameterMa.optionAr[2] == 1){
			OFF.GetComponent<UnityEngine.UI.Button>().image.color = new Color(255/255f, 204/255f, 0.44f, 1);
		}
	}
	public void OptionEnd(){
		SysJWD.Save();
		MasterAudio.PlaySound("ButtonSE");
		OptionPanel.SetActive(false);
	}

	public void EndButton(){
		Application.Quit();
	}

	public void TwitterButton(){
		Application.OpenURL("http://twitter.com/intent/tweet?text="+WWW.EscapeURL("「ぶっとび！　カノンゴルフ」　現在トータルスコア" + ParameterMa.TotalScore().ToString() +"点　http://game-studio.example/main/cannongolf/index.htm　#カノンゴルフ"));
	}

}
