/*
 * Copies a stage's inspector values into ParameterMa's statics in Start, then on the first Update
 * starts the stage music through SysJWD.BGMPlay.
 */
using UnityEngine;

public class StageSetting : MonoBehaviour {

	public int startAmmo;
	public int direction;

	//左、右、上、下の順に 弾を射出できる回数
	public int leftCa;
	public int rightCa;
	public int upCa;
	public int downCa;
	public GameObject ScriptMa;

	public string BGMName;
	private bool startBGM;

	public bool bombard;
	public bool mortar;
	public bool howitzer;
	public bool PAK;

	public bool normal;
	public bool AP;
	public bool gum;
	public bool roket;

	//アイテム
	public bool boostFirePower = false;

	// Use this for initialization
	void Start () {
		// Every stage starts at an angle of 22; this value is not set from the inspector.
		ParameterMa.angle = 22;
		ParameterMa.direction = direction;
		ParameterMa.leftCa = leftCa;
		ParameterMa.rightCa = rightCa;
		ParameterMa.upCa = upCa;
		ParameterMa.downCa = downCa;


		ParameterMa.ammo = startAmmo;

		ParameterMa.boostFirePower = boostFirePower;
	}

	// Update is called once per frame
	void Update () {
		// Checked on the first Update, after Start has set ammo, so a stage that starts with one
		// round plays the fixed track instead of BGMName.
		if( !startBGM){
			if(ParameterMa.ammo == 1){
			SysJWD.BGMPlay("radioactive_m");
			}else{
				SysJWD.BGMPlay(BGMName);
			}
		}
		startBGM = true;
	}
}
