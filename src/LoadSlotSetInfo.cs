/*
 * Fills a load-slot button from the ES2 entry "Save"+fileNum, showing its stored save time and the
 * first stored int. A slot with no entry is made unclickable.
 */
using UnityEngine;

public class LoadSlotSetInfo : MonoBehaviour {
	public int fileNum;

	// Use this for initialization
	void Start () {
		SaveSlotSet (fileNum);
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void SaveSlotSet(int a_num){
		if (ES2.Exists ("Save" + a_num)) {
			transform.Find("SaveTimeText").GetComponent<UnityEngine.UI.Text>().text = ES2.Load<string>("Save"+a_num+"?tag=savetime");
			// Shows only element 0 of the int array under the "int" tag, so an empty array there
			// would throw.
			transform.Find("DayText").GetComponent<UnityEngine.UI.Text>().text = ES2.LoadArray<int>("Save"+a_num+"?tag=int")[0].ToString()+"日目";
		}
		else{
			GetComponent<UnityEngine.UI.Button>().interactable = false;
		}
	}
}
