/*
 * Runs a scripted play of the game on the host engine. Main installs Scenes.Build as the scene
 * builder, then pulls one step at a time from the Play iterator and runs one 1/30-second frame
 * after each step. The code Play runs between two yields is the input for the frame that follows.
 * After every frame, Show prints each active text whose value changed. The loop ends when the
 * iterator runs out or Application.Quit has cleared Engine.running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads Title, runs the frames, and feeds a short play as input until the game
/// quits. Prints the texts the scripts set as they change, and what the stand-ins write.
/// </summary>
public static class Program {
	/// <summary>
	/// Last printed value for each "parent/name" path. It outlives scene loads, so a rebuilt text
	/// with the same path and value is not printed again.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public static void Main(){
		Engine.BuildScene = Scenes.Build;
		foreach(string step in Play()) {
			// The iterator has already run a step's input when this is checked, so after EndButton
			// quits, the last step's label is never printed and its frame never runs.
			if(!Engine.running) break;
			if(step != null) Console.WriteLine("> " + step);
			Engine.Frame(1 / 30f);
			Show();
		}
		Console.WriteLine("> the game quit: frames stopped");
	}

	// Each yield runs one frame; a string names the step the input before it belongs to.
	static IEnumerable<string> Play(){
		Application.LoadLevel("Title");
		yield return "Title";
		// A second frame, so the AudioMaster scene that Title queues additively is built before
		// the volumes are read.
		yield return null;
		Title title = GameObject.Find("Title").GetComponent<Title>();
		Say("volumes: music " + PersistentAudioSettings.MusicVolume + ", mixer " + PersistentAudioSettings.MixerVolume);
		title.OptionButton();
		Say("option panel shown: " + title.OptionPanel.activeSelf);
		// Setting the slider fires nothing, so the handler that reads it is called by hand. In the
		// tests a value of 30 gives a music volume of 0.3.
		title.BGMSlider.GetComponent<Slider>().value = 60;
		title.BGMVolume();
		// Tutorial(1) leaves ON drawn with blue 1 and OFF with blue 0.44, which the check below
		// reads as OFF highlighted.
		title.Tutorial(1);
		Say("BGM slider at 60: music volume " + PersistentAudioSettings.MusicVolume + "; tutorial OFF highlighted: " + (title.OFF.GetComponent<Button>().image.color.a == 1 && title.OFF.GetComponent<Button>().image.color.b < 1));
		title.OptionEnd();
		yield return "options saved, panel shown: " + title.OptionPanel.activeSelf;

		title.CourseSelectButton("Course1");
		yield return "Course1";
		Holes();
		GameObject.Find("1").GetComponent<HoleSelectUI>().HoleButton();
		// This frame takes the asynchronous load half way; the loop below keeps yielding until the
		// hole is built on the next frame.
		yield return "hole 1 chosen";
		while(!Application.loadedLevelName.StartsWith("Hole")) yield return "loading";
		yield return null;
		Say("hole " + Application.loadedLevelName + ": angle " + ParameterMa.angle + ", ammo " + ParameterMa.ammo + ", tutorial shown: " + (GameObject.Find("TutorialCanvas") != null));

		Transform camera = GameObject.Find("Main Camera").transform;
		// A negative wheel value widens the field of view. It is set back to 0 after one frame so
		// the zoom does not repeat.
		Input.mouseScrollWheel = -0.5f;
		yield return "mouse wheel pulled back";
		Input.mouseScrollWheel = 0;
		Camera(camera);
		Input.mousePosition = new Vector3(100, 100, 0);
		// Panning comes from the mouse moving between frames while the right button is held, so
		// the press and the move are separate steps.
		Input.mouseButtons[1] = true;
		yield return "right button pressed";
		Input.mousePosition = new Vector3(140, 120, 0);
		yield return "dragged 40 right and 20 up";
		Input.mouseButtons[1] = false;
		Camera(camera);

		// The shot, which these files lack, ends the hole with the shells it left.
		SysJWD.MainPhase = 8;
		// EndHole reads phase 8 on this frame and ranks the hole by the shells left; in the tests,
		// 3 shells gave silver.
		yield return "hole cleared with " + ParameterMa.ammo + " shells left";
		Say("end panel shown: " + GameObject.Find("EndPanel").activeSelf + ", silver: " + (GameObject.Find("CharaSil") != null));
		// GetMouseButtonDown is true only on the first frame held, so the button is released
		// before the next step.
		Input.mouseButtons[0] = true;
		yield return "tap";
		Input.mouseButtons[0] = false;
		yield return "back on " + Application.loadedLevelName;
		Holes();

		// The course's back button.
		Application.LoadLevel("Title");
		yield return "Title";
		// The scene loads destroyed the earlier Title object, so it is looked up again.
		title = GameObject.Find("Title").GetComponent<Title>();
		title.TwitterButton();
		title.EndButton();
		yield return "share, then quit";
	}

	static void Say(string text){
		Console.WriteLine("  " + text);
	}

	static void Show(){
		foreach(Text t in Engine.Components<Text>()) {
			Transform parent = t.transform.parent;
			string path = (parent == null ? "" : parent.name + "/") + t.name;
			// A text is printed only if its object is active in the hierarchy, its value is not
			// null, and the value differs from the one last printed for its path.
			if(!t.gameObject.activeInHierarchy || t.text == null || (shown.TryGetValue(path, out string old) && old == t.text)) continue;
			shown[path] = t.text;
			Say(path + ": " + t.text);
		}
	}

	static void Holes(){
		IEnumerable<HoleSelectUI> holes = Engine.Components<HoleSelectUI>();
		// Open holes are those whose button is interactable. Trophies are listed as hole/TrophyN
		// for every active Trophy1 to Trophy4 child.
		Say("open holes: " + string.Join(" ", holes.Where(h => h.GetComponent<Button>().interactable).Select(h => h.name)));
		Say("trophies: " + string.Join(" ", holes.SelectMany(h => Enumerable.Range(1, 4).Select(t => h.transform.Find("Trophy" + t)))
			.Where(t => t.gameObject.activeSelf).Select(t => t.parent.name + "/" + t.name)));
	}

	static void Camera(Transform camera){
		Vector3 p = camera.position;
		Say("camera at (" + p.x + ", " + p.y + ", " + p.z + "), field of view " + camera.GetComponent<Camera>().fieldOfView);
	}
}
