using UnityEngine;

/// <summary>
/// Shows the projectile's vertical velocity on screen every frame.
/// </summary>
public class MuDebug : MonoBehaviour {
	public GameObject DebugText;
	public GameObject Porjectile;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		DebugText.GetComponent<UnityEngine.UI.Text>().text = Porjectile.GetComponent<Rigidbody>().velocity.y.ToString();
	}
}
