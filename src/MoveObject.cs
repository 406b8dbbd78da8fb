/*
 * Moves the object linearly with iTween, back and forth between its start position and that
 * position offset by (x, y), with each leg taking time seconds.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {
	public float x;
	public float y;
	public float time;

	// Use this for initialization
	void Start () {
		float a = x + transform.position.x;
		float b = y + transform.position.y;
		iTween.MoveTo(gameObject, iTween.Hash("x", a, "y", b, "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
	}
}
