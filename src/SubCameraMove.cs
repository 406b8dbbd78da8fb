using UnityEngine;

public class SubCameraMove : MonoBehaviour {

	public GameObject projectile;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the projectile 5 units above it at a fixed depth of -30.
		transform.position = new Vector3(projectile.transform.position.x ,projectile.transform.position.y + 5 ,-30);
	}
}
