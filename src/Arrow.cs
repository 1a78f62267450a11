using UnityEngine;

public class Arrow : MonoBehaviour {
	private UITexture _arrow;
	
	private void Awake() {
		_arrow = this.gameObject.GetComponent<UITexture>();
	}
	
	private void LateUpdate () {
		// Direction runs from the saloon to the player; Vector3.Angle is unsigned, so it takes the
		// sign that turns the arrow down when the saloon is below the player.
		Vector3 direction = Vector3.Normalize(PlayerCharacter.instance.transform.position - Level.instance.saloonPosition);
		float angle = Vector3.Angle(direction, Vector3.left) * -Mathf.Sign(direction.y);
		_arrow.transform.rotation = Quaternion.Euler(0, 0, angle);
	}
}
