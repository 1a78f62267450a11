/*
 * Picks appearance variants for each body part by setting the float parameter ID on that part's
 * child Animator. With _randomCharacter set, parts are randomised on Awake and again whenever
 * Fire2 is pressed; otherwise the inspector IDs are written every frame, so edits show up live.
 * The parts are found by child name once in Awake.
 */
using UnityEngine;

public class SpriteIDSwitcher : MonoBehaviour {
	public bool			_randomCharacter = true;
	public int			_armLID;
	public int			_armRID;
	public int			_eyeID;
	public int			_hatID;
	public int			_headID;
	public int			_legsID;
	public int			_mouthID;
	public int			_noseID;
	public int			_torsoID;
	
	private Animator	_armL;
	private Animator	_armR;
	private Animator	_eye;
	private Animator	_hat;
	private Animator	_head;
	private Animator	_legs;
	private Animator	_mouth;	
	private Animator	_nose;	
	private Animator	_torso;
	
	private void Awake() {
		// Each Find must succeed; a missing or renamed child makes Awake throw before the Animator
		// fields are set.
		_armL  = transform.Find("ArmLeftPivot").Find("ArmLeft").GetComponent<Animator>();
		_armR  = transform.Find("ArmRight").GetComponent<Animator>();
		_eye   = transform.Find("Eye").GetComponent<Animator>();
		_hat   = transform.Find("Hat").GetComponent<Animator>();
		_head  = transform.Find("Head").GetComponent<Animator>();
		_legs  = transform.Find("Legs").GetComponent<Animator>();
		_mouth = transform.Find("Mouth").GetComponent<Animator>();
		_nose  = transform.Find("Nose").GetComponent<Animator>();
		_torso = transform.Find("Torso").GetComponent<Animator>();
		
		// Runs even when _randomCharacter is off, but Update then overwrites the result on the
		// first frame.
		Randomize();
	}
	
	private void Update () {
		if (_randomCharacter) {
			if (Input.GetButtonDown("Fire2"))
				Randomize();
		} else {
 			_armL.SetFloat("ID",  _armLID);
			_armR.SetFloat("ID",  _armRID);
			_eye.SetFloat("ID",   _eyeID);
			_hat.SetFloat("ID",   _hatID);
			_head.SetFloat("ID",  _headID);
			_legs.SetFloat("ID",  _legsID);
			_mouth.SetFloat("ID", _mouthID);
			_nose.SetFloat("ID",  _noseID);
			_torso.SetFloat("ID", _torsoID);
		}
	}
	
	private void Randomize() {
		_armL.SetFloat("ID",  Random.Range(0, 1));
		_armR.SetFloat("ID",  Random.Range(0, 1));
		// The integer overload excludes its upper bound, so Random.Range(0, 4) gives one of 0 to
		// 3.
		_eye.SetFloat("ID",   Random.Range(0, 4));
		_hat.SetFloat("ID",   Random.Range(0, 4));
		_head.SetFloat("ID",  Random.Range(0, 4));
		_legs.SetFloat("ID",  Random.Range(0, 1));
		_mouth.SetFloat("ID", Random.Range(0, 4));
		_nose.SetFloat("ID",  Random.Range(0, 4));
		_torso.SetFloat("ID", Random.Range(0, 4));
	}
}
