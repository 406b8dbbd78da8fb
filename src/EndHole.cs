/*
 * Shows the result screen and records the score once the shared value SysJWD.MainPhase becomes 8,
 * or shows a game-over screen when it becomes 9. On the first frame of either phase, while timer
 * is still zero, it picks a character and a sound, hides the touch input and shows the end panel;
 * only phase 8 calls ScoreSave. Later frames wait for the mouse button and then load the course
 * scene that matches the current hole scene.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class EndHole : MonoBehaviour {
	public GameObject EndPanel;//ゲームパネル
	public GameObject EndText;
	public GameObject InputCanvas;//タッチパネル全て
	public GameObject CharaGold;
	public GameObject CharaSil;
	public GameObject CharaBro;
	public GameObject CharaGameOver;

	public GameObject scriptMa;//スクリプト
	/// <summary>
	/// Seconds since the end phase began. Zero marks the first frame, so the one-time setup runs
	/// once and mouse input is only read from the next frame on.
	/// </summary>
	private float timer;

	private ParameterMa ParameterMa;//スクリプトのやつ
	private UnityEngine.UI.Text endText;
	// Use this for initialization
	void Start () {
		//スクリプトの取得
		ParameterMa = scriptMa.GetComponent<ParameterMa>();
		endText = EndText.GetComponent<UnityEngine.UI.Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(SysJWD.MainPhase == 8f) {
			if(timer == 0f) {
				// An ammo of 4 or more shows the gold character, 2 or 3 shows silver, and below 2
				// shows bronze. The shown score is ammo + 1, so an ammo of 3 gives silver and
				// "Score 4".
				if(ParameterMa.ammo >= 4) {
					MasterAudio.TriggerPlaylistClip("sf_rub,shake,crush");
					CharaGold.SetActive(true);
				} else {
					MasterAudio.TriggerPlaylistClip("fanfa_tipe_poreyukio");
					if(ParameterMa.ammo >= 2) {
						CharaSil.SetActive(true);
					} else {
						CharaBro.SetActive(true);
					}
				}

				endText.text = "Score " + (ParameterMa.ammo + 1);
				InputCanvas.SetActive(false);
				EndPanel.SetActive(true);
				ScoreSave();
			} else {
				// GetMouseButton is true for as long as the button is held, so holding it loads
				// the course scene whose name matches this hole scene.
				if(Application.loadedLevelName.Contains("Hole1")) {
					if(Input.GetMouseButton(0)) {
						Application.LoadLevel("Course1");
					}
				}
				if(Application.loadedLevelName.Contains("Hole2")) {
					if(Input.GetMouseButton(0)) {
						Application.LoadLevel("Course2");
					}
				}
				if(Application.loadedLevelName.Contains("HoleEX")) {
					if(Input.GetMouseButton(0)) {
						Application.LoadLevel("CourseEX");
					}
				}
			}
			timer += Time.deltaTime;
		}

		// Game over shows its own text and character but never calls ScoreSave, so nothing is
		// recorded.
		if(SysJWD.MainPhase == 9f) {
			if(timer == 0f) {
				MasterAudio.TriggerPlaylistClip("poreyukio_end");
				endText.text = "Game Over";
				CharaGameOver.SetActive(true);
				InputCanvas.SetActive(false);
				EndPanel.SetActive(true);
			} else {
				if(Application.loadedLevelName.Contains("Hole1")) {
					if(Input.GetMouseButton(0)) {
						Application.LoadLevel("Course1");
					}
				}
				if(Application.loadedLevelName.Contains("Hole2")) {
					if(Input.GetMouseButton(0)) {
						Application.LoadLevel("Course2");
					}
				}
				if(Application.loadedLevelName.Contains("HoleEX")) {
					if(Input.GetMouseButton(0)) {
						Application.LoadLevel("CourseEX");
					}
				}
			}
			timer += Time.deltaTime;
		}
	}


	public void ScoreSave() {
		// For a scene named like "Hole1_3", the first pattern finds "_3". The second pattern, run
		// on "_3", yields an empty match at the underscore and then "3", so match[1] holds the
		// digits and holeCount becomes the zero-based index 2. The scene name needs an underscore
		// with digits after it, or the indexing throws.
		MatchCollection match = Regex.Matches(Application.loadedLevelName, @"_\d*");
		match = Regex.Matches(match[0].Value, @"\d*");

		int holeCount = int.Parse (match [1].Value) - 1;
		int shootCount = ParameterMa.ammo + 1;
		bool isHole1 = Application.loadedLevelName.Contains ("Hole1");
		bool isHole2 = Application.loadedLevelName.Contains ("Hole2");
		bool isHoleEX = Application.loadedLevelName.Contains ("HoleEX");

		// The & operator evaluates both sides, so all three arrays are indexed at holeCount
		// whatever the scene is. A stored value is only replaced when the new shot count is
		// larger.
		if(isHole1 & (ParameterMa.courseAr1[holeCount] < shootCount))
			ParameterMa.courseAr1[holeCount] = shootCount;
		
		if(isHole2 & (ParameterMa.courseAr2[holeCount] < shootCount))
			ParameterMa.courseAr2[holeCount] = shootCount;
		
		if(isHoleEX & (ParameterMa.courseArEX[holeCount] < shootCount))
			ParameterMa.courseArEX[holeCount] = shootCount;
		
		SysJWD.Save();
	}
}
