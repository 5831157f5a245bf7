/*
 * Moves the character right by speed units per second. Its height snaps to the ground a downward
 * ray finds, or drops by gravity per second when no ground is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharController : MonoBehaviour {
	public Text hitText;

	public enum MovingStatus{
		idle,
		moving,
		injump,
		infall}

	public MovingStatus CharacterMovingStatus=MovingStatus.moving;
	
	public float floatHeight, gravity, speed, jumpheight;
	public bool Grounded;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps Y unless the ray or gravity changes it.
		float NewY=transform.position.y;
		// The ray starts 0.2 right of and 1 above the position and reaches 10 down. With y at 3
		// and ground at -2, the origin is at 4 and the ground 6 below, so the hit snaps y to -2.
		RaycastHit2D hit=Physics2D.Raycast(this.transform.position+new Vector3(.2f,1f,0),-Vector2.up, 10f,LayerMask.GetMask(new string[] { "Platforms", "Ground" }));

		Debug.DrawLine (this.transform.position+new Vector3(.2f,1f,0), (this.transform.position+new Vector3(.2f,.2f,0))-new Vector3(0,10,0), Color.green, Time.deltaTime, false);
		if (hit.collider != null) {
			Grounded=true;
			NewY=hit.point.y;
			float dst=Mathf.Abs(transform.position.y-hit.point.y);
			hitText.text="hit at: "+dst+"/ "+hit.collider.gameObject.name;
		}
		else{
			hitText.text="No Hit";
			Grounded=false;
		}

		// Gravity applies only while moving and ungrounded. In any other status with no hit, y
		// stays fixed.
		if (!Grounded && (CharacterMovingStatus==MovingStatus.moving)) {
			NewY=(transform.position.y-(Time.deltaTime*gravity));
				}

				Vector3 NewPosition=new Vector3(transform.position.x+(Time.deltaTime*speed),NewY,0);
				transform.position=NewPosition;
		}
}
