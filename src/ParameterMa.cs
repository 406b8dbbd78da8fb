/*
 * Holds the game's shared state as statics: shot settings, per-stage shot limits, per-course
 * scores and options. Each frame, Update recomputes the launch velocity from the cannon type,
 * propellant amount, shell type and boost flag, and updates an unscaled frame time. TrophyCount
 * and TotalScore sum the course arrays for the hole-select and title screens.
 */
using UnityEngine;

public class ParameterMa : MonoBehaviour {
	public static int cannonType;
	public static int shellType;
	public static int propellantAmount;
	public static float velocity;
	public static int direction;
	public static int angle;
	public static Vector3 fireSpot;

	//AmmoUI から受け取る 
	public static int ammo;

	//ステージから受け取る
	public static int leftCa;
	public static int rightCa;
	public static int upCa;
	public static int downCa;

	public static int trophyCount;

	/// <summary>
	/// Each course has eighteen scores, indexed by hole number minus one; SysJWD.Load replaces
	/// these arrays with the ones read from the save file.
	/// </summary>
	public static int[] courseAr1 = new int[18];
	public static int[] courseAr2 = new int[18];
	public static int[] courseArEX = new int[18];
	public static int[] optionAr = new int[10];

	public static bool boostFirePower;

	public static float realDeltaTime;
	public static float lastRealTime;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		CalculateVelocity ();
		CalcRealDeltaTime ();
	}

	/// <summary>
	/// Uses realtimeSinceStartup, so the result ignores timeScale. On the first call lastRealTime
	/// is 0, so it is set to now first and the first delta is 0 rather than the whole time since
	/// startup.
	/// </summary>
	public static void CalcRealDeltaTime(){
		if( lastRealTime == 0){
			lastRealTime = Time.realtimeSinceStartup;
		}
		realDeltaTime = (Time.realtimeSinceStartup - lastRealTime);
		lastRealTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Each entry is the square of the speed for propellant levels 0 to 4. For example, a Bombard
	/// at level 2 gets sqrt(800), about 28.3, and an AP shell then multiplies that by sqrt(2),
	/// giving sqrt(1600) = 40.
	/// </summary>
	private void CalculateVelocity(){
		if (cannonType == (int)CannonType.Howitzer) {
			if (propellantAmount == 0) {
				velocity = Mathf.Sqrt (100);
			}
			if (propellantAmount == 1) {
				velocity = Mathf.Sqrt (200);
			}
			if (propellantAmount == 2) {
				velocity = Mathf.Sqrt (300);
			}
			if (propellantAmount == 3) {
				velocity = Mathf.Sqrt (400);
			}
			if (propellantAmount == 4) {
				velocity = Mathf.Sqrt (500);
			}
		}
		
		if (cannonType == (int)CannonType.Bombard) {
			if (propellantAmount == 0) {
				velocity = Mathf.Sqrt (500);
			}
			if (propellantAmount == 1) {
				velocity = Mathf.Sqrt (650);
			}
			if (propellantAmount == 2) {
				velocity = Mathf.Sqrt (800);
			}
			if (propellantAmount == 3) {
				velocity = Mathf.Sqrt (950);
			}
			if (propellantAmount == 4) {
				velocity = Mathf.Sqrt (1000);
			}
		}

		if (cannonType == (int)CannonType.PAK) {
			if (propellantAmount == 0) {
				velocity = Mathf.Sqrt (300);
			}
			if (propellantAmount == 1) {
				velocity = Mathf.Sqrt (400);
			}
			if (propellantAmount == 2) {
				velocity = Mathf.Sqrt (500);
			}
			if (propellantAmount == 3) {
				velocity = Mathf.Sqrt (600);
			}
			if (propellantAmount == 4) {
				velocity = Mathf.Sqrt (700);
			}
		}
		
		if (cannonType == (int)CannonType.Mortar) {
			if (propellantAmount == 0) {
				velocity = Mathf.Sqrt (400);
			}
			if (propellantAmount == 1) {
				velocity = Mathf.Sqrt (600);
			}
			if (propellantAmount == 2) {
				velocity = Mathf.Sqrt (800);
			}
			if (propellantAmount == 3) {
				velocity = Mathf.Sqrt (1000);
			}
			if (propellantAmount == 4) {
				velocity = Mathf.Sqrt (1100);
			}
		}

		if (shellType == (int)ShellType.AP) {
			velocity *= Mathf.Sqrt (2.0f);
		}

		//特殊アイテム
		if (boostFirePower == true) {
			// Multiplying by sqrt(10) makes the squared speed ten times larger.
			velocity *= Mathf.Sqrt (10.0f);
		}

	}
	
	/// <summary>
	/// For each hole, a score of 5 or more gives 3 trophies, 3 to 4 gives 2, 1 to 2 gives 1, and 0
	/// gives none; scores 5, 3 and 0 give 5 in all. Course EX scores are not counted.
	/// </summary>
	public static void TrophyCount(){
		trophyCount =0;
		foreach(int i in courseAr1){
			if(i >= 5) trophyCount += 3;
			else if(i >= 3) trophyCount += 2;
			else if(i >= 1) trophyCount++;
		}

		foreach(int i in courseAr2){
			if(i >= 5) trophyCount += 3;
			else if(i >= 3) trophyCount += 2;
			else if(i >= 1) trophyCount++;
		}
	}

	public static int TotalScore(){
		int i =0;
		foreach(int num in courseAr1){
			i+= num;
		}
		foreach(int num in courseAr2){
			i+= num;
		}
		foreach(int num in courseArEX){
			i+= num;
		}
		return i;
	}




}
