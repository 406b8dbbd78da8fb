using UnityEngine;

/// <summary>
/// Spins the item shell at 100 degrees per second around Y, independent of frame rate.
/// </summary>
public class ItemShellRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3 (0f, 100f, 0f) * Time.deltaTime);
	}
}
