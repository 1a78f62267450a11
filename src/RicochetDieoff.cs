using UnityEngine;

public class RicochetDieoff : MonoBehaviour {

	/// <summary>
	/// Has an empty body, so calling it changes nothing.
	/// </summary>
	void DieOff() {
		
	}

}
