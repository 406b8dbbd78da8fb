// Small working replacement for the iTween asset (not the asset itself): MoveTo with the keys
// MoveObject passes, linear and ping-pong, moved frame by frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { pingPong }

	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args){
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = new Vector3((float)args["x"], (float)args["y"], tween.from.z);
		tween.time = (float)args["time"];
	}

	// Linear there in time seconds, then back, and so on.
	void Update(){
		elapsed += Time.deltaTime;
		float f = elapsed / time % 2;
		if(f > 1) f = 2 - f;
		transform.position = from + (to - from) * f;
	}
}
