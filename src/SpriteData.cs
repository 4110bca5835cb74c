/*
 * Holds the sprite arrays that PlayerAnimator reads for each movement state. CompileAnimSets fills
 * only the plain sets, loaded from Resources by colour. The weapon arrays keep whatever is
 * assigned to them in the inspector.
 */
using UnityEngine;

public class SpriteData : MonoBehaviour {

	public Sprite[] Idle;
	public Sprite[] Run;
	public Sprite[] Jump;
	public Sprite[] Intro;

	public Sprite[] WeaponIdle;
	public Sprite[] WeaponIdleLit;
	public Sprite[] WeaponRun;
	public Sprite[] WeaponRunLit;
	public Sprite[] WeaponJump;
	public Sprite[] WeaponJumpLit;

	public void Awake(){

	}

	public void CompileAnimSets(string Colour){
		Idle = Resources.LoadAll<Sprite> ("Player/P_Idle_" + Colour);
		Run = Resources.LoadAll<Sprite> ("Player/P_Run_" + Colour);
		// Jump is a single set here, rather than start, middle and end sets.
		Jump = Resources.LoadAll<Sprite> ("Player/P_Jump_" + Colour);
		Intro = Resources.LoadAll<Sprite> ("Player/P_Intro_" + Colour);
	}

	void Start(){

	}

	void Update(){

	}

	public enum Identifer {Intro, Idle, Run, Jump}
}
