// Small working replacement for Input.Touch's IT_Gesture (not the asset itself). There is no touch
// screen: the host raises the gestures through Pinch and Dragging.
using System;
using UnityEngine;

public class PinchInfo {
	public float magnitude;
}

public class DragInfo {
	public Vector2 delta;
	public bool isMouse;
}

public static class IT_Gesture {
	public static event Action<PinchInfo> onPinchE;
	public static event Action<DragInfo> onDraggingE;

	// Gestures are measured in plain pixels here.
	public static float GetDPIFactor(){
		return 1;
	}

	public static void Pinch(float magnitude){
		onPinchE?.Invoke(new PinchInfo { magnitude = magnitude });
	}

	public static void Dragging(Vector2 delta, bool isMouse){
		onDraggingE?.Invoke(new DragInfo { delta = delta, isMouse = isMouse });
	}
}
