/*
 * Moves and zooms the camera from mouse input and from IT_Gesture pinch and drag events. It keeps
 * the camera at z = -40, inside the ParameterMa bounds rightCa, leftCa, upCa and downCa, with a
 * field of view between 20 and 100. The event handlers only store values in Pinchnum and slide;
 * Update then calls mouseEvent for the wheel and drags, and TouchCon applies the stored values.
 * Pinch is cleared after one use, while slide decays over several frames. Touch drags are ignored
 * while ParameterMa.angle is changing, so setting the shot angle does not also move the camera.
 */
using UnityEngine;

namespace RenriNia {
	public class CameraController : MonoBehaviour {
		//ピンチ操作
		private float Pinchnum = 0.0f;
		//指でのカメラ操作
		Vector2 slide = Vector2.zero;
		//2016-4-22
		//指でのカメラ操作
		private Vector3 oldPos;
		//スクリプト代入要変数
		public GameObject ScriptMa;
		//カメラ
		private Camera mainCamera;
		//打つ力&角度変更が、カメラ操作と同時に発動するバグの解消用  2016-6-25
		private int oldAngle;
		/// <summary>
		/// Set when ParameterMa.angle differs from the last value seen, and cleared only once no
		/// fingers touch the screen, so it lasts for the whole touch that moved the angle.
		/// </summary>
		private bool usingAngleSlider = false;
		
		// Use this for initialization
		void Start () {
			mainCamera = this.GetComponent<Camera>();
			slide = Vector2.zero;
			// Seeds the last-seen angle so the first Update does not treat the starting angle as a
			// change.
			oldAngle = ParameterMa.angle;
		}
	
		// Update is called once per frame
		void Update () {
			//2016-4-22
			mouseEvent();
			//TouchイベントUpdate
			TouchCon();

			//スクロール量を減衰させる
			//2016-4-23 Time.deltatimeをrealtime~に
			slide *= (1.0f - ParameterMa.realDeltaTime * 10.0f);

			//位置変更を感じ取ったらカメラ操作禁止
			int touchesCount = Input.touchCount;
			if(oldAngle != ParameterMa.angle) {
				usingAngleSlider = true;
				oldAngle = ParameterMa.angle;
			}
			if (usingAngleSlider && touchesCount == 0) {
				usingAngleSlider = false;
			}
		}

		//2016-4-22
		private void mouseEvent() {
			float scroll = Input.GetAxis("Mouse ScrollWheel");
			if(scroll != 0.0f) {
				mouseWheelEvent(scroll);
			}
			// Recording the position at the press makes the first drag delta start where the
			// button went down, not from an old position.
			if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(2) || Input.GetMouseButtonDown(1) ) {
				oldPos = Input.mousePosition;
			}
			mouseDragEvent(Input.mousePosition);
		}

		private void mouseWheelEvent(float delta) {
			// The wheel delta is scaled by 20 and subtracted, so a scroll of -0.1 raises the field
			// of view by 2 (zoom out) and +0.1 lowers it by 2. These checks only stop further
			// steps once past the range; TouchCon clamps any overshoot back to 20..100 in the same
			// frame.
			if(this.GetComponent<Camera>().fieldOfView < 100 && delta < 0){
				this.transform.GetComponent<Camera>().fieldOfView -= delta * 20;
			} else if(this.GetComponent<Camera>().fieldOfView > 20 && delta > 0){
				this.transform.GetComponent<Camera>().fieldOfView -= delta * 20;
			}
		}

		private void mouseDragEvent(Vector3 mousePos) {
			Vector3 dragVec = mousePos - oldPos;

			// oldPos is updated every frame, not only while a button is held, so dragVec is the
			// movement since the last frame.
			if(dragVec.magnitude < 0.00001f) {
				return;
			}
			if(Input.GetMouseButton(0)) {
			//左クリック
			} else if(Input.GetMouseButton(2)) {
				// A left-button drag does nothing, while middle and right drags pan. dragVec is
				// divided by 10 here and multiplied by 5 in cameraTranslate, so the camera moves
				// by half the pixel delta, against the mouse direction.
				cameraTranslate(-dragVec / 10);
			} else if(Input.GetMouseButton(1)) {
				cameraTranslate(-dragVec / 10);
			}
			oldPos = mousePos;
		}

		//2016-4-22
		private void cameraTranslate(Vector3 vec) {
			this.transform.Translate(transform.right * vec.x * 5  + transform.up * vec.y * 5);
			// Z is pinned at -40 before x and y are clamped to the ParameterMa bounds, the same
			// limits that TouchCon applies.
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -40);

			//動かせる範囲制限
			if(this.transform.position.x > ParameterMa.rightCa) {this.transform.position = new Vector3(ParameterMa.rightCa, this.transform.position.y, -40);}
			if(this.transform.position.x < ParameterMa.leftCa) {this.transform.position = new Vector3(ParameterMa.leftCa, this.transform.position.y, -40);}
			if(this.transform.position.y > ParameterMa.upCa) {this.transform.position = new Vector3(this.transform.position.x, ParameterMa.upCa, -40);}
			if(this.transform.position.y < ParameterMa.downCa) {this.transform.position = new Vector3(this.transform.position.x, ParameterMa.downCa, -40);}
		}

		//TouchイベントUpdate
		void TouchCon () {
			//ピンチ動作
			if((Pinchnum != 0f)) {
				// A negative pinch value narrows the field of view (zoom in) and a positive one
				// widens it; a stored magnitude of 30 changes it by 2.
				float pmnum = Pinchnum/15.0f;//15で割ることでいい感じに
				if((mainCamera.fieldOfView > 20)&&(pmnum < 0)) {
					mainCamera.fieldOfView += pmnum;//カメラの視野角FoVを減少＝ズームイン
				}else if((mainCamera.fieldOfView < 100)&&(pmnum > 0)) {
					mainCamera.fieldOfView += pmnum;//カメラの視野角FoVを増加＝ズームアウト
				}
			}

			//上下左右

			this.transform.Translate(slide.x / -20, slide.y / -20, 0);//x,yの移動
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -40);//動かせる範囲制限

			//動かせる範囲制限
			if(this.transform.position.x > ParameterMa.rightCa) {this.transform.position = new Vector3(ParameterMa.rightCa, this.transform.position.y, -40);}
			if(this.transform.position.x < ParameterMa.leftCa) {this.transform.position = new Vector3(ParameterMa.leftCa, this.transform.position.y, -40);}
			if(this.transform.position.y > ParameterMa.upCa) {this.transform.position = new Vector3(this.transform.position.x, ParameterMa.upCa, -40);}
			if(this.transform.position.y < ParameterMa.downCa) {this.transform.position = new Vector3(this.transform.position.x, ParameterMa.downCa, -40);}

			//動かせる範囲制限ズーム
			if(mainCamera.fieldOfView < 20){mainCamera.fieldOfView = 20;}
			if(mainCamera.fieldOfView > 100){mainCamera.fieldOfView = 100;}
			// Cleared so each pinch event is applied only once, unlike slide, which keeps decaying
			// over frames.
			Pinchnum = 0f;
		}
		
		/// <summary>
		/// Subscribes while enabled and unsubscribes in OnDisable, so gesture events stop reaching
		/// a disabled camera.
		/// </summary>
		void OnEnable () {
			IT_Gesture.onPinchE += OnPinch;
			IT_Gesture.onDraggingE += OnDragging;
		}
		
		void OnDisable () {
			IT_Gesture.onPinchE -= OnPinch;
			IT_Gesture.onDraggingE -= OnDragging;
		}
		
		//ピンチ
		void OnPinch (PinchInfo pinfo) {
			Pinchnum = (pinfo.magnitude / IT_Gesture.GetDPIFactor());
		}
		//ドラッグ
		void OnDragging(DragInfo dragInfo) {
			//角度変更中とマウスの時はドラッグ無視
			if(!usingAngleSlider && !dragInfo.isMouse) {
				// slide is replaced, not added to, on each drag event. Update then scales it by (1
				// - realDeltaTime * 10) each frame, so at 0.016 s per frame it keeps 84% of its
				// size. Mouse drags are skipped here because mouseEvent handles them.
				slide = dragInfo.delta / IT_Gesture.GetDPIFactor();
			}
		}
	}
}
