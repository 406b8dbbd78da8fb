/*
 * Shows the save time and the first stored int of the entry "Save"+fileNum, rereading both every
 * frame so that a new save appears right away; a missing entry changes nothing.
 */
using UnityEngine;

public class SaveSlotSetInfo : MonoBehaviour {
	public int fileNum;	
	// Use this for initialization
	void Start () {
		SaveSlotSet (fileNum);
	}
	
	// Update is called once per frame
	void Update () {
		SaveSlotSet (fileNum);
	}
	
	void SaveSlotSet(int a_num){
		if (ES2.Exists ("Save" + a_num)) {
			transform.Find("SaveTimeText").GetComponent<UnityEngine.UI.Text>().text = ES2.Load<string>("Save"+a_num+"?tag=savetime");
			transform.Find("DayText").GetComponent<UnityEngine.UI.Text>().text = ES2.LoadArray<int>("Save"+a_num+"?tag=int")[0].ToString()+"日目";
		}
	}
}
