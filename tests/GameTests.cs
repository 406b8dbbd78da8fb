/*
 * Exercises the game scripts under xUnit by building scenes with Scenes.Build, running Engine
 * frames, and asserting on scene objects, ParameterMa and SysJWD statics, save files and captured
 * console output. The constructor resets the engine, input, clock, statics and working directory
 * before each test. Load and Play then bring a scene up the way the game does. Many asserts are
 * worked cases of game rules: the score is shells left plus one, velocity squares follow the
 * cannon table, and camera pans are clamped to the hole's bounds.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the tests share the scene, ParameterMa's statics and the working directory, so they
// run one at a time, each from a fresh start.
public class GameTests {
	/// <summary>
	/// Console output goes here, so sounds, music and OpenURL calls can be checked as text.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests(){
		// Reset destroys every root object, even those kept by DontDestroyOnLoad, so no
		// MasterAudio or scene object survives from an earlier test.
		Engine.Reset();
		Engine.BuildScene = Scenes.Build;
		// Each test gets a new empty directory, so the save file and the slot files start absent
		// and Title makes a new save.
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		Console.SetOut(output);
		// The statics outlive a test, so the arrays are recreated at the sizes the game indexes:
		// 18 holes per course and 10 options.
		ParameterMa.courseAr1 = new int[18];
		ParameterMa.courseAr2 = new int[18];
		ParameterMa.courseArEX = new int[18];
		ParameterMa.optionAr = new int[10];
		ParameterMa.lastRealTime = 0;
		SysJWD.MainPhase = 0;
	}

	// Title's audio scene, loaded additively, is there on the second frame.
	static void Load(string scene){
		Application.LoadLevel(scene);
		// Runs Awake, Start and one Update for the scene that LoadLevel built at once. The second
		// Title frame takes no time, so no timer moves.
		Engine.Frame(0.1f);
		if(scene == "Title") Engine.Frame(0);
	}

	// As the game reaches a scene: through Title, which brings the audio and the save.
	static void Play(string scene){
		Load("Title");
		Load(scene);
	}

	static T Find<T>(string name) where T : Component {
		// GameObject.Find returns null for an inactive or missing object, so this throws instead
		// of giving null.
		return GameObject.Find(name).GetComponent<T>();
	}

	static bool Shown(string parent, string child){
		return GameObject.Find(parent).transform.Find(child).gameObject.activeSelf;
	}

	static string Clip(){
		return Find<PlaylistController>("PlaylistController").CurrentPlaylistClip.name;
	}

	[Fact]
	public void TitleMakesTheSaveOnceThenShowsTheTotalOfAllCourses(){
		Load("Title");
		Title title = Find<Title>("Title");
		// With no save yet, Title creates one with both volumes at 80. These show as slider 80 and
		// volume 0.8.
		Assert.Equal(new[] { 80, 80 }, ParameterMa.optionAr[..2]);
		Assert.Equal("0", Find<Text>("TotalScore").text);
		Assert.Equal("aomido_eikokusoukou", Clip());
		Assert.Equal(80, title.SESlider.GetComponent<Slider>().value);
		Assert.Equal(0.8f, PersistentAudioSettings.MusicVolume);
		Assert.Equal(0.8f, PersistentAudioSettings.MixerVolume);
		string file = File.ReadAllText("savedata/save.mudata");
		Assert.Contains(SysJWD.saveTime, file);
		// The save time appears in the file as written, but the option array does not appear as
		// plain text.
		Assert.DoesNotContain("80,80", file);

		ParameterMa.courseAr1[0] = 3;
		ParameterMa.courseAr2[5] = 4;
		ParameterMa.courseArEX[17] = 5;
		// Scores 3 + 4 + 5 are saved, then courseAr1 is cleared. The 12 shown after reloading
		// Title can therefore only come from the save being read back.
		SysJWD.Save();
		ParameterMa.courseAr1 = new int[18];
		Load("Title");
		Assert.Equal("12", Find<Text>("TotalScore").text);
	}

	[Fact]
	public void OptionsMoveTheVolumesAndTutorialAndAreSavedOnClose(){
		Load("Title");
		Title title = Find<Title>("Title");
		title.OptionButton();
		Assert.True(title.OptionPanel.activeSelf);
		title.BGMSlider.GetComponent<Slider>().value = 30;
		// The volume is the slider value over 100: 30 gives 0.3 and 40 gives 0.4.
		title.BGMVolume();
		title.SESlider.GetComponent<Slider>().value = 40;
		title.SEVolume();
		Assert.Equal(0.3f, PersistentAudioSettings.MusicVolume);
		Assert.Equal(0.4f, PersistentAudioSettings.MixerVolume);
		title.Tutorial(0);
		// The chosen button keeps blue 1, and the other drops to 0.44.
		Assert.Equal(1, title.OFF.GetComponent<Button>().image.color.b);
		Assert.Equal(0.44f, title.ON.GetComponent<Button>().image.color.b);
		title.Tutorial(1);
		Assert.Equal(1, title.ON.GetComponent<Button>().image.color.b);
		Assert.Equal(0.44f, title.OFF.GetComponent<Button>().image.color.b);
		title.OptionEnd();
		Assert.False(title.OptionPanel.activeSelf);

		// Clearing the options and reloading Title shows that OptionEnd wrote them to the save.
		ParameterMa.optionAr = new int[10];
		Load("Title");
		Assert.Equal(new[] { 30, 40, 1 }, ParameterMa.optionAr[..3]);
	}

	[Fact]
	public void ShareCarriesTheEscapedScoreQuitStopsAndCourseSelectLoads(){
		ParameterMa.courseAr2[0] = 7;
		Load("Title");
		Title title = Find<Title>("Title");
		title.TwitterButton();
		Assert.Contains(WebUtility.UrlEncode("トータルスコア7点"), output.ToString());
		title.EndButton();
		// Quit only stops the frame loop, so the test can still press the course button, and the
		// course is built at once.
		Assert.False(Engine.running);
		title.CourseSelectButton("Course2");
		Assert.Equal("Course2", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("18"));
	}

	[Fact]
	public void AudioMasterIsLoadedOnceAndOutlivesSceneLoads(){
		Load("Title");
		GameObject audio = GameObject.Find("MasterAudio");
		Load("Course1");
		// Loads skip MasterAudio because it is kept, and the second Title must not add another.
		Load("Title");
		Assert.Same(audio, GameObject.Find("MasterAudio"));
		Assert.Single(Engine.objects, o => o.name == "MasterAudio");
		Assert.NotNull(GameObject.Find("PlaylistController"));
	}

	[Fact]
	public void HoleSelectLabelsAndOpensByThePreviousHoleWithTrophiesByScore(){
		// Holes 1 to 3 scored 5, 3 and 1 and show Trophy1, Trophy2 and Trophy3. Hole 4 is open but
		// unplayed, so it shows Trophy4 and no score. Hole 5 stays closed because hole 4 has no
		// score.
		ParameterMa.courseAr1[0] = 5;
		ParameterMa.courseAr1[1] = 3;
		ParameterMa.courseAr1[2] = 1;
		Play("Course1");
		Assert.Equal("ホール1", GameObject.Find("1").transform.Find("HoleNumText").GetComponent<Text>().text);
		Assert.Equal("Score3", GameObject.Find("2").transform.Find("ScoreText").GetComponent<Text>().text);
		Assert.True(Shown("1", "Trophy1") && Shown("2", "Trophy2") && Shown("3", "Trophy3") && Shown("4", "Trophy4"));
		Assert.False(Shown("4", "ScoreText"));
		Assert.True(Find<Button>("4").interactable);
		Assert.False(Find<Button>("5").interactable);
		Assert.False(Shown("5", "ScoreText") || Shown("5", "Trophy4"));
	}

	[Fact]
	public void Course2OpensAfterCourse1Hole18(){
		Play("Course2");
		Assert.False(Find<Button>("1").interactable);
		ParameterMa.courseAr1[17] = 1;
		// Load is used rather than Play because passing through Title again would read the save
		// back and reset courseAr1[17] to 0.
		Load("Course2");
		Assert.True(Find<Button>("1").interactable);
	}

	[Fact]
	public void CourseEXOpensByTheTrophiesItsLabelAsksFromCourse1And2Only(){
		ParameterMa.courseAr1[0] = 5;
		ParameterMa.courseAr2[0] = 3;
		// The CourseEX score is not counted, so hole 3 stays closed and shows its need label.
		ParameterMa.courseArEX[0] = 5;
		Play("CourseEX");
		Assert.True(Find<Button>("2").interactable);
		Assert.False(Shown("2", "NeedText"));
		Assert.False(Find<Button>("3").interactable);
		Assert.Equal("×6", GameObject.Find("3").transform.Find("NeedText").GetComponent<Text>().text);
	}

	[Fact]
	public void HoleButtonShowsLoadingThenLoadsTheHole(){
		Play("Course1");
		GameObject.Find("1").GetComponent<HoleSelectUI>().HoleButton();
		// The loading text is set before any frame. The asynchronous load reads 50% after one
		// frame and is loaded on the second.
		Assert.Equal("Loading 0%", Find<Text>("LoadingText").text);
		Assert.Contains("ButtonSE", output.ToString());
		Engine.Frame(0.1f);
		Assert.Equal("Loading 50%", Find<Text>("LoadingText").text);
		Engine.Frame(0.1f);
		Assert.Equal("Hole1_1", Application.loadedLevelName);
	}

	[Fact]
	public void StageSettingReachesParameterMaAndPlaysTheHoleBGM(){
		Load("Title");
		Application.LoadLevel("Hole1_1");
		// Set before the first frame, so StageSetting copies it to ParameterMa when it starts.
		Find<StageSetting>("ScriptMa").boostFirePower = true;
		Engine.Frame(0.1f);
		// All values but the angle come from the fields Scenes sets; ammo comes from startAmmo 3.
		Assert.Equal(new[] { 22, 1, -50, 50, 40, 0, 3 }, new[] { ParameterMa.angle, ParameterMa.direction, ParameterMa.leftCa,
			ParameterMa.rightCa, ParameterMa.upCa, ParameterMa.downCa, ParameterMa.ammo });
		Assert.True(ParameterMa.boostFirePower);
		Assert.Equal("hole_bgm", Clip());

		Application.LoadLevel("Hole1_2");
		// With startAmmo 1 the hole plays radioactive_m instead of its BGMName.
		Find<StageSetting>("ScriptMa").startAmmo = 1;
		Engine.Frame(0.1f);
		Assert.Equal("radioactive_m", Clip());
	}

	/// <summary>
	/// Sets the shot parameters and runs one 0.25-second frame, so the velocity is recomputed from
	/// them and realDeltaTime becomes 0.25.
	/// </summary>
	static float Velocity(CannonType cannon, int propellant, ShellType shell = ShellType.Normal, bool boost = false){
		ParameterMa.cannonType = (int)cannon;
		ParameterMa.propellantAmount = propellant;
		ParameterMa.shellType = (int)shell;
		ParameterMa.boostFirePower = boost;
		Engine.Frame(0.25f);
		return ParameterMa.velocity;
	}

	[Fact]
	public void VelocityFollowsTheCannonTableWithAPAndBoost(){
		Play("Hole1_1");
		// The squares follow the table. PAK goes from 300 at 0 propellant to 700 at 4. Boost
		// multiplies the square by 10 and AP by 2, so boosted AP PAK at 4 gives 2 × 10 × 700 =
		// 14000. Boosted PAK at 5 gives 7000, the same as at 4.
		Assert.Equal(40, Velocity(CannonType.Mortar, 2, ShellType.AP), 3);
		Assert.Equal(10, Velocity(CannonType.Howitzer, 0), 3);
		Assert.Equal(Math.Sqrt(1000), Velocity(CannonType.Bombard, 4), 3);
		Assert.Equal(Math.Sqrt(300), Velocity(CannonType.PAK, 0), 3);
		Assert.Equal(Math.Sqrt(1100), Velocity(CannonType.Mortar, 4), 3);
		Assert.Equal(Math.Sqrt(700), Velocity(CannonType.PAK, 4), 3);
		Assert.Equal(Math.Sqrt(7000), Velocity(CannonType.PAK, 5, ShellType.Normal, true), 2);
		Assert.Equal(Math.Sqrt(14000), Velocity(CannonType.PAK, 4, ShellType.AP, true), 2);
		Assert.Equal(0.25f, ParameterMa.realDeltaTime);
	}

	[Fact]
	public void CameraZoomsAndPansWithinTheHoleBounds(){
		Play("Hole1_1");
		Camera camera = Find<Camera>("Main Camera");
		Input.mouseScrollWheel = -1;
		// Each wheel frame changes the field of view until it stops at 100 when widening and at 20
		// when narrowing.
		for(int i = 0; i < 4; i++) Engine.Frame(0.1f);
		Assert.Equal(100, camera.fieldOfView);
		Input.mouseScrollWheel = 1;
		for(int i = 0; i < 6; i++) Engine.Frame(0.1f);
		Assert.Equal(20, camera.fieldOfView);
		Input.mouseScrollWheel = 0;

		Input.mouseButtons[1] = true;
		Engine.Frame(0.1f);
		Input.mousePosition = new Vector3(10, -4, 0);
		// A mouse move of (10, -4) pans the camera from (0, 10, -40) by (-5, 2): half the mouse
		// move, in the opposite direction.
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(-5, 12, -40), camera.transform.position);
		Input.mousePosition = new Vector3(200, -200, 0);
		Engine.Frame(0.1f);
		// A large move is clamped to leftCa -50 and upCa 40; with the button up, moving the mouse
		// does not pan.
		Assert.Equal(new Vector3(-50, 40, -40), camera.transform.position);
		Input.mouseButtons[1] = false;
		Input.mousePosition = new Vector3(0, 0, 0);
		Engine.Frame(0.1f);
		Assert.Equal(new Vector3(-50, 40, -40), camera.transform.position);
	}

	[Fact]
	public void PinchZoomsAndTouchDragPansButNotWhileTheAngleChangesOrFromTheMouse(){
		Play("Hole1_1");
		Camera camera = Find<Camera>("Main Camera");
		IT_Gesture.Pinch(-30);
		Engine.Frame(0.1f);
		// A pinch of -30 takes the field of view from 60 to 58; a pinch of 3000 stops at the 100
		// limit.
		Assert.Equal(58, camera.fieldOfView);
		IT_Gesture.Pinch(3000);
		Engine.Frame(0.1f);
		Assert.Equal(100, camera.fieldOfView);

		IT_Gesture.Dragging(new Vector2(20, 0), false);
		Engine.Frame(0.1f);
		// A touch drag of 20 pixels pans x by -1. The mouse drag raised next is ignored.
		Assert.Equal(-1, camera.transform.position.x);
		IT_Gesture.Dragging(new Vector2(20, 0), true);
		Engine.Frame(0.1f);
		ParameterMa.angle = 30;
		Input.touchCount = 1;
		// A frame with one touch while the angle differs from the hole's 22 blocks the touch pan
		// that follows. A later frame with no touches lets panning work again.
		Engine.Frame(0.1f);
		IT_Gesture.Dragging(new Vector2(20, 0), false);
		Engine.Frame(0.1f);
		Assert.Equal(-1, camera.transform.position.x);
		Input.touchCount = 0;
		Engine.Frame(0.1f);
		IT_Gesture.Dragging(new Vector2(20, 0), false);
		Engine.Frame(0.1f);
		Assert.Equal(-2, camera.transform.position.x);
	}

	[Fact]
	public void FollowersTrackTheProjectileAndPropsMove(){
		Play("Hole1_1");
		GameObject projectile = GameObject.Find("Projectile");
		projectile.transform.position = new Vector3(3, 4, 0);
		projectile.GetComponent<Rigidbody>().velocity = new Vector3(0, -2.5f, 0);
		Engine.Frame(0.5f);
		// The sub camera sits at the projectile plus (0, 5, -30), and the debug text shows the
		// vertical velocity.
		Assert.Equal(new Vector3(3, 9, -30), GameObject.Find("SubCamera").transform.position);
		Assert.Equal("-2.5", Find<Text>("DebugText").text);
		// The shell turns 60 degrees in 0.5 seconds, a rate of 120 degrees a second.
		Assert.Equal(60, GameObject.Find("ItemShell").transform.eulerAngles.y, 3);
		Transform block = GameObject.Find("MoveBlock").transform;
		// Through iTween: after 0.5 s, 0.5/2 = 0.25 of the way to 4 gives 1; after 2 s it is at 4;
		// after 3 s it is half way back, at 2.
		Assert.Equal(1, block.position.x, 3);
		Engine.Frame(1.5f);
		Assert.Equal(4, block.position.x, 3);
		Engine.Frame(1f);
		Assert.Equal(2, block.position.x, 3);
	}

	[Fact]
	public void AMovedBlockBreaksOnceAfterTheShot(){
		Play("Hole1_1");
		GameObject block = GameObject.Find("Block");
		GameObject explosion = block.transform.Find("ExplosionMobile").gameObject;
		SysJWD.MainPhase = (int)MainPhase.Shooted;
		// A shot frame with the block unmoved breaks nothing, and neither does a move during phase
		// 0.
		Engine.Frame(0.1f);
		SysJWD.MainPhase = 0;
		block.transform.position = new Vector3(1, 0, 0);
		Engine.Frame(0.1f);
		Assert.False(explosion.activeSelf);
		Assert.True(block.GetComponent<Collider>().enabled);

		SysJWD.MainPhase = (int)MainPhase.Shooted;
		// A shot frame with the block moved breaks it: the explosion shows, the collider and
		// renderer turn off, and the body becomes kinematic. Moving it again afterwards does not
		// break it a second time.
		Engine.Frame(0.1f);
		Assert.True(explosion.activeSelf);
		Assert.False(block.GetComponent<Collider>().enabled || block.GetComponent<MeshRenderer>().enabled);
		Assert.True(block.GetComponent<Rigidbody>().isKinematic);
		explosion.SetActive(false);
		block.transform.position = new Vector3(2, 0, 0);
		Engine.Frame(0.1f);
		Assert.False(explosion.activeSelf);
	}

	[Fact]
	public void ClearedHoleRanksShowsTheScoreSavesItAndATapReturns(){
		ParameterMa.courseAr1[1] = 2;
		Play("Hole1_2");
		ParameterMa.ammo = 4;
		// Phase 8 is a cleared hole. 4 shells left give gold and a score of 5, and the save holds
		// that 5 when loaded back.
		SysJWD.MainPhase = 8;
		Engine.Frame(0.1f);
		Assert.True(GameObject.Find("CharaGold") != null && GameObject.Find("EndPanel") != null);
		Assert.Null(GameObject.Find("InputCanvas"));
		Assert.Equal("Score 5", Find<Text>("EndText").text);
		Assert.Equal("sf_rub,shake,crush", Clip());
		ParameterMa.courseAr1 = new int[18];
		SysJWD.Load();
		Assert.Equal(5, ParameterMa.courseAr1[1]);
		Input.mouseButtons[0] = true;
		// The tap returns to the course named by the hole: Hole1_2 goes back to Course1.
		Engine.Frame(0.1f);
		Assert.Equal("Course1", Application.loadedLevelName);
	}

	[Fact]
	public void SilverAndBronzeByAmmoAndTheSaveKeepsTheLargerScore(){
		ParameterMa.courseAr2[2] = 3;
		Load("Title");
		foreach((int ammo, string chara) in new[] { (3, "CharaSil"), (1, "CharaBro") }) {
			// MainPhase is static, so it is reset before each hole loads; otherwise the new hole
			// would start with the previous phase 8 still set.
			SysJWD.MainPhase = 0;
			Load("Hole2_3");
			ParameterMa.ammo = ammo;
			SysJWD.MainPhase = 8;
			Engine.Frame(0.1f);
			Assert.NotNull(GameObject.Find(chara));
			Assert.Equal("fanfa_tipe_poreyukio", Clip());
		}
		// The score is shells plus one. 3 shells give 4, which beats the saved 3; 1 shell gives 2,
		// which does not replace the 4.
		Assert.Equal(4, ParameterMa.courseAr2[2]);
		Input.mouseButtons[0] = true;
		Engine.Frame(0.1f);
		Assert.Equal("Course2", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverShowsAndATapReturnsToTheCourse(){
		Play("HoleEX_1");
		SysJWD.MainPhase = 9;
		Engine.Frame(0.1f);
		Assert.Equal("Game Over", Find<Text>("EndText").text);
		Assert.NotNull(GameObject.Find("CharaGameOver"));
		Assert.Equal("poreyukio_end", Clip());
		Assert.Equal(0, ParameterMa.courseArEX[0]);
		Input.mouseButtons[0] = true;
		Engine.Frame(0.1f);
		Assert.Equal("CourseEX", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialHidesByOptionOrOnItsButton(){
		Play("Hole1_1");
		Find<Tutorial>("TutorialCanvas").EndTutorial();
		Assert.Null(GameObject.Find("TutorialCanvas"));
		Assert.Contains("ButtonSE", output.ToString());
		// Load is used rather than Play, so Title does not read the save back over optionAr. The
		// third option set to 1 keeps the tutorial from showing.
		Load("Hole1_1");
		Assert.NotNull(GameObject.Find("TutorialCanvas"));
		ParameterMa.optionAr[2] = 1;
		Load("Hole1_1");
		Assert.Null(GameObject.Find("TutorialCanvas"));
	}

	static GameObject Slot(int n){
		// Builds a slot object with the button and the two child texts the slot scripts fill.
		GameObject slot = Scenes.Make("Slot" + n);
		slot.AddComponent<Button>();
		Scenes.Add<Text>("SaveTimeText", slot);
		Scenes.Add<Text>("DayText", slot);
		return slot;
	}

	[Fact]
	public void SaveSlotsShowTimeAndDayAndAnEmptyLoadSlotIsDisabled(){
		// ES2 writes Save1 and Save3 in the test's directory without encryption, since these
		// identifiers do not ask for it.
		ES2.Save("2026/12/01 10:00:00", "Save1?tag=savetime");
		ES2.Save(new[] { 3, 0 }, "Save1?tag=int");
		Slot(1).AddComponent<LoadSlotSetInfo>().fileNum = 1;
		Slot(2).AddComponent<LoadSlotSetInfo>().fileNum = 2;
		Slot(3).AddComponent<SaveSlotSetInfo>().fileNum = 3;
		Engine.Frame(0.1f);
		Assert.Equal("2026/12/01 10:00:00", GameObject.Find("Slot1").transform.Find("SaveTimeText").GetComponent<Text>().text);
		Assert.Equal("3日目", GameObject.Find("Slot1").transform.Find("DayText").GetComponent<Text>().text);
		Assert.True(Find<Button>("Slot1").interactable);
		// Slot 2 has no file, so loading from it is disabled; save slot 3 is usable while empty.
		Assert.False(Find<Button>("Slot2").interactable);
		Assert.True(Find<Button>("Slot3").interactable);

		ES2.Save("2026/12/02 09:00:00", "Save3?tag=savetime");
		ES2.Save(new[] { 4 }, "Save3?tag=int");
		// After Save3 is written, one more frame updates the save slot's day text from the first
		// array value.
		Engine.Frame(0.1f);
		Assert.Equal("4日目", GameObject.Find("Slot3").transform.Find("DayText").GetComponent<Text>().text);
	}
}
