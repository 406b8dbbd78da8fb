/*
 * Sets up one hole button on a course-select screen and loads that hole's scene when the button is
 * pressed. The hole number comes from the GameObject's name, and the score array is picked by the
 * current scene name. Start then decides whether the button is clickable and which score label and
 * trophy icon to show. HoleButton shows the loading panel and starts AsyncLoad, which updates a
 * percentage label until the scene has loaded.
 */
using UnityEngine;
using System.Collections;

public class HoleSelectUI : MonoBehaviour {
	int holenum ;
	int[] courseArray;
	UnityEngine.UI.Text loadingText;
	AsyncOperation async;
	void Start () {
		CourseArraySet();
		ParameterMa.TrophyCount();

		// The object's name must be a plain integer within the course array's length, or int.Parse
		// throws or the array index below fails.
		holenum = int.Parse(name) ;
		transform.FindChild ("HoleNumText").GetComponent<UnityEngine.UI.Text>().text = "ホール" + holenum.ToString() ;
		transform.FindChild ("ScoreText").GetComponent<UnityEngine.UI.Text>().text = "Score" + courseArray[holenum -1].ToString() ;


		// Normal rule: a hole opens when the previous hole of the same course has a score above 0.
		// Hole 1 of Course2 instead needs the last hole of Course1 (index 17) to be scored.
		if( holenum == 1 ){
			if(Application.loadedLevelName == "Course1"){
				GetComponent<UnityEngine.UI.Button>().interactable = true;
			}
			if(Application.loadedLevelName == "Course2"){
				if(ParameterMa.courseAr1[17] > 0)GetComponent<UnityEngine.UI.Button>().interactable = true;
				else {
					GetComponent<UnityEngine.UI.Button>().interactable = false;
					transform.FindChild ("ScoreText").gameObject.SetActive(false);
				}
				
			}
		}else if(courseArray[holenum-2] > 0){
			GetComponent<UnityEngine.UI.Button>().interactable = true;
		}else{
			GetComponent<UnityEngine.UI.Button>().interactable = false;
			transform.FindChild ("ScoreText").gameObject.SetActive(false);
		}



		// EX holes ignore the previous-hole rule and open by trophy count, e.g. hole 3 needs 6
		// trophies, as the label shows.
		if(Application.loadedLevelName == "CourseEX"){
			// Shows the score label again, since the previous-hole rule above may have hidden it;
			// only the trophy check below decides it for EX holes.
			transform.FindChild ("ScoreText").gameObject.SetActive(true);
			transform.FindChild ("NeedText").GetComponent<UnityEngine.UI.Text>().text = "×" + (holenum*2).ToString() ;
			if( holenum*2 <=  ParameterMa.trophyCount){
				GetComponent<UnityEngine.UI.Button>().interactable = true;
				transform.FindChild ("NeedText").gameObject.SetActive(false);
				transform.FindChild ("TrophyNeed").gameObject.SetActive(false);
			}else{
				GetComponent<UnityEngine.UI.Button>().interactable = false;
				transform.FindChild ("ScoreText").gameObject.SetActive(false);
			}
		}

		// Runs last so that it sees the final interactable state. An open but unscored hole shows
		// Trophy4 and hides its zero score, while a locked unscored hole shows no icon.
		if(courseArray[holenum-1] >= 5){
			transform.FindChild ("Trophy1").gameObject.SetActive(true);
		}else if(courseArray[holenum-1] >= 3){
			transform.FindChild ("Trophy2").gameObject.SetActive(true);
		}else if(courseArray[holenum-1] >= 1){
			transform.FindChild ("Trophy3").gameObject.SetActive(true);
		}else if( GetComponent<UnityEngine.UI.Button>().interactable ) {
			transform.FindChild ("Trophy4").gameObject.SetActive(true);
			transform.FindChild ("ScoreText").gameObject.SetActive(false);
		}
	}

	void CourseArraySet(){
		if(Application.loadedLevelName == "Course1"){
			courseArray = ParameterMa.courseAr1;
		}
		if(Application.loadedLevelName == "Course2"){
			courseArray = ParameterMa.courseAr2;
		}
		if(Application.loadedLevelName == "CourseEX"){
			courseArray = ParameterMa.courseArEX;
		}
	}

	public void HoleButton (){
		GameObject.Find("ScriptMa").GetComponent<HoleSelectMa>().ActiveLoadingPanel();
		loadingText = GameObject.Find ("LoadingText").GetComponent<UnityEngine.UI.Text>();
		MasterAudio.PlaySound("ButtonSE");
		if(Application.loadedLevelName == "Course1")StartCoroutine(AsyncLoad ("Hole1_" + holenum.ToString() ));
		if(Application.loadedLevelName == "Course2")StartCoroutine(AsyncLoad ("Hole2_" + holenum.ToString() ));
		if(Application.loadedLevelName == "CourseEX")StartCoroutine(AsyncLoad ("HoleEX_" + holenum.ToString() ));

	}

	IEnumerator AsyncLoad(string sceneName)
	{
		async = Application.LoadLevelAsync(sceneName);
		while (!async.isDone) {
			// Floors the fraction to a whole percent, e.g. progress 0.457 gives 45.7, which shows
			// as 45%.
			float progress = Mathf.Floor(async.progress*100);
			loadingText.text = "Loading " + progress + "%";	//	進行状況を表示
			yield return new WaitForSeconds(0);
		}
		yield return async;
		
	}

	// Update is called once per frame
	void Update () {

	}
}
