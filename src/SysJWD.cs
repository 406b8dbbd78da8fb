/*
 * Keeps shared game state and saves and loads ParameterMa's four score and option arrays, plus a
 * timestamp, in one ES2 file in a savedata folder under the working directory. Each value sits
 * under its own tag, and the encryption parameters are appended to the array tags. Load on a
 * missing file writes defaults and then loads again.
 */
using UnityEngine;
using System.IO;

public class SysJWD : MonoBehaviour {
	public static float MainPhase;
	public static string saveTime;

	public static string encryptParams = "&encrypt=true&password=YOUR_SAVE_PASSWORD";
	public static void Load(){
		
		// CreateDirectory does nothing if the folder already exists, so both Load and Save can
		// call it first.
		Directory.CreateDirectory("savedata");
		string currentDir = Directory.GetCurrentDirectory();
		string pathNameToUse = currentDir + "/savedata/save.mudata";
		if( ES2.Exists(pathNameToUse) ){
			ParameterMa.courseAr1 = ES2.LoadArray<int>(pathNameToUse + "?tag=course1" + encryptParams);
			ParameterMa.courseAr2 = ES2.LoadArray<int>(pathNameToUse + "?tag=course2" + encryptParams);
			ParameterMa.courseArEX = ES2.LoadArray<int>(pathNameToUse + "?tag=courseEX" + encryptParams);
			ParameterMa.optionAr = ES2.LoadArray<int>(pathNameToUse + "?tag=option" + encryptParams);
			saveTime = ES2.Load<string>(pathNameToUse + "?tag=savetime");
			print("load");
		} else{
			// First run: option slots 0 and 1, which Title reads as music and effect volume
			// percentages, get 80. Save then creates the file, so the recursive Load takes the
			// existing-file branch.
			ParameterMa.optionAr[0] = 80;
			ParameterMa.optionAr[1] = 80;
			Save ();
			Load ();
			//初期値を入れる
		}
	}

	public static void Save(){
		Directory.CreateDirectory("savedata");
		string currentDir = Directory.GetCurrentDirectory();
		string pathNameToUse = currentDir + "/savedata/save.mudata";
		ES2.Save(ParameterMa.courseAr1,pathNameToUse + "?tag=course1" + encryptParams);
		ES2.Save(ParameterMa.courseAr2,pathNameToUse + "?tag=course2" + encryptParams);
		ES2.Save(ParameterMa.courseArEX,pathNameToUse + "?tag=courseEX" + encryptParams);
		ES2.Save(ParameterMa.optionAr,pathNameToUse + "?tag=option" + encryptParams);
		ES2.Save(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), pathNameToUse + "?tag=savetime");
		print("save");
	}

	/// <summary>
	/// Triggers the clip only when nothing is playing or a different clip is playing, so a repeated
	/// call with the current name is ignored.
	/// </summary>
	public static void BGMPlay(string bgmName){
		PlaylistController playlist = GameObject.Find ("PlaylistController").GetComponent<PlaylistController> ();
		if (playlist.CurrentPlaylistClip == null) {
			MasterAudio.TriggerPlaylistClip (bgmName);
		} else {
			if(playlist.CurrentPlaylistClip.name != bgmName){
				MasterAudio.TriggerPlaylistClip (bgmName);
			}
		}
	}
}
