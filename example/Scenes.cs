/*
 * Builds each scene's object tree in code, through Build, which is installed as Engine.BuildScene.
 * Build picks Title, the additive AudioMaster scene, a course select, or, for any other name, one
 * hole layout. Make and Add create objects that register with Engine.objects as they are
 * constructed, so their scripts get Awake and Start on the next frame. The builders fill the
 * public fields the game scripts read, so each scene's scripts have their panels, texts and
 * limits.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects, as Unity would from the scene files, which are not written here.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Setting activeSelf directly sends no OnEnable or OnDisable. An object that is inactive, or
	/// under an inactive parent, is skipped by GameObject.Find and by the frame loop until
	/// something activates it.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, bool active = true){
		GameObject o = new GameObject(name);
		if(parent != null) o.transform.parent = parent.transform;
		o.activeSelf = active;
		return o;
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Any name that is not Title or AudioMaster and does not start with Course builds the same
	/// hole, so Hole1_1, Hole2_3 and HoleEX_1 differ only by their level name.
	/// </summary>
	public static void Build(string scene){
		if(scene == "Title") Title();
		else if(scene == "AudioMaster") {
			Add<MasterAudio>("MasterAudio");
			Add<PlaylistController>("PlaylistController");
		}
		else if(scene.StartsWith("Course")) Course(scene == "CourseEX");
		else Hole();
	}

	static void Title(){
		Title title = Add<Title>("Title");
		title.gameObject.AddComponent<LoadAuidoMasterScene>();
		// The option panel starts hidden, and the sliders and buttons are its children, so they
		// hide and show with it.
		title.OptionPanel = Make("OptionPanel", null, false);
		title.BGMSlider = Add<Slider>("BGMSlider", title.OptionPanel).gameObject;
		title.SESlider = Add<Slider>("SESlider", title.OptionPanel).gameObject;
		title.ON = Add<Button>("ON", title.OptionPanel).gameObject;
		title.OFF = Add<Button>("OFF", title.OptionPanel).gameObject;
		title.TotalScore = Add<Text>("TotalScore").gameObject;
	}

	static void Course(bool ex){
		HoleSelectMa ma = Add<HoleSelectMa>("ScriptMa");
		ma.LoadingPanel = Make("LoadingPanel", null, false);
		Add<Text>("LoadingText", ma.LoadingPanel);
		// Holes are named "1" to "18" so they can be found by number. Every hole gets four hidden
		// trophies; a CourseEX hole also gets a need text and a trophy-need marker.
		for(int i = 1; i <= 18; i++) {
			GameObject hole = Add<HoleSelectUI>(i.ToString()).gameObject;
			hole.AddComponent<Button>();
			Add<Text>("HoleNumText", hole);
			Add<Text>("ScoreText", hole);
			for(int t = 1; t <= 4; t++) Make("Trophy" + t, hole, false);
			if(!ex) continue;
			Add<Text>("NeedText", hole);
			Make("TrophyNeed", hole);
		}
	}

	static void Hole(){
		GameObject scriptMa = Make("ScriptMa");
		scriptMa.AddComponent<ParameterMa>();
		StageSetting stage = scriptMa.AddComponent<StageSetting>();
		stage.ScriptMa = scriptMa;
		// The tests read these back through ParameterMa. Camera pans are held between -50 and 50
		// across and between 0 and 40 up.
		stage.startAmmo = 3;
		stage.direction = 1;
		stage.leftCa = -50;
		stage.rightCa = 50;
		stage.upCa = 40;
		stage.downCa = 0;
		stage.BGMName = "hole_bgm";
		EndHole end = scriptMa.AddComponent<EndHole>();
		end.scriptMa = scriptMa;
		end.EndPanel = Make("EndPanel", null, false);
		end.EndText = Add<Text>("EndText", end.EndPanel).gameObject;
		end.CharaGold = Make("CharaGold", end.EndPanel, false);
		end.CharaSil = Make("CharaSil", end.EndPanel, false);
		end.CharaBro = Make("CharaBro", end.EndPanel, false);
		end.CharaGameOver = Make("CharaGameOver", end.EndPanel, false);
		// InputCanvas starts active; the tests find it gone once a hole is cleared.
		end.InputCanvas = Make("InputCanvas");

		RenriNia.CameraController camera = Add<RenriNia.CameraController>("Main Camera");
		camera.gameObject.AddComponent<Camera>();
		camera.ScriptMa = scriptMa;
		// The camera starts inside the pan bounds.
		camera.transform.position = new Vector3(0, 10, -40);
		Add<Tutorial>("TutorialCanvas");

		GameObject projectile = Make("Projectile");
		projectile.AddComponent<Rigidbody>();
		// The sub camera and the debug text both follow this one projectile and its Rigidbody.
		Add<SubCameraMove>("SubCamera").projectile = projectile;
		MuDebug debug = Add<MuDebug>("DebugText");
		debug.gameObject.AddComponent<Text>();
		debug.DebugText = debug.gameObject;
		debug.Porjectile = projectile;
		Add<ItemShellRotation>("ItemShell");
		MoveObject move = Add<MoveObject>("MoveBlock");
		// With iTween's linear ping-pong, the block reaches x 4 in 2 seconds and comes back over
		// the next 2.
		move.x = 4;
		move.time = 2;
		RigidbodyBlockDestroy block = Add<RigidbodyBlockDestroy>("Block");
		block.gameObject.AddComponent<Collider>();
		block.gameObject.AddComponent<MeshRenderer>();
		block.gameObject.AddComponent<Rigidbody>();
		// This hidden child is what shows when the block breaks.
		Make("ExplosionMobile", block.gameObject, false);
	}
}
