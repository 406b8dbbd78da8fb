/*
 * Once the shot phase begins, any movement of this block from its start position hides it, freezes
 * its body, shows its explosion child and removes this script, so all of this happens once.
 */
using UnityEngine;

public class RigidbodyBlockDestroy : MonoBehaviour {
	Vector3 startPosi;
	// Use this for initialization
	void Start () {
		startPosi = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (SysJWD.MainPhase == (int)MainPhase.Shooted) {
			if(startPosi != transform.position){
				GetComponent<Collider>().enabled = false;
				GetComponent<MeshRenderer>().enabled = false;
				GetComponent<Rigidbody>().isKinematic = true;
				transform.FindChild("ExplosionMobile").gameObject.SetActive(true);
				Destroy(this);
			}
		}
	}
}
