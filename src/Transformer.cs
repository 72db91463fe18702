/*
 * Moves the ground-form player from the CnControls joystick, handles jumping, kicking and
 * transforming, and takes damage from robot punches. FixedUpdate adds extra gravity, steers with
 * the horizontal axis and moves forward by V. Update samples the animator state into nowPlay,
 * which the button handlers and FixedUpdate read. A V of exactly -1, set by PetrolController when
 * fuel runs out, freezes movement until FullCistern resets it.
 */
using UnityEngine;
using System.Collections;
using CnControls;

public class Transformer : MonoBehaviour {



	[SerializeField]
	private float m_JumpPower;

	[SerializeField]
	private Animator anim;
	[SerializeField]
	private GUIBarScript driveBar;

	[SerializeField]
	private float m_GravityMultiplier = 2f;
	public BoxCollider leftFoot;
	private Rigidbody m_Rigidbody;


	private AnimatorStateInfo nowPlay;
	private float yPos;

	private bool buttonDown = false;

	public float V { get; set; }

	// Use this for initialization
	void Start () {
		m_Rigidbody = GetComponent<Rigidbody> ();
		m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;



	}
	
	void FixedUpdate () {

		Vector3 extraGravityForce = Physics.gravity * m_GravityMultiplier - Physics.gravity;
		m_Rigidbody.AddForce(extraGravityForce);

		float h = 0f;
		Vector3 direction;

		if (V == -1f) {
			anim.SetFloat ("Forward", 0f);
			direction = Vector3.zero;
		} else {
			h = CnInputManager.GetAxis("Horizontal");
			if(Mathf.Abs(h) <= 0.1f){
				h = 0;
			}

			h = Mathf.Clamp (h, -1f, 1f);

			float v = CnInputManager.GetAxis ("Vertical");
			v = Mathf.Clamp (v , 0f, 1f);
			// Ceil turns any forward push above 0 into 1, so the figure either stands or moves at
			// full speed, and backward input is clamped away.
			v = Mathf.Ceil (v);
			V = v;

			anim.SetFloat ("Forward", V);
			 direction = V * Vector3.forward;
		}

		if (direction.magnitude > 1f) direction.Normalize();
		direction = transform.InverseTransformDirection(direction);

		direction.x = -direction.x;

		if (!nowPlay.IsName ("jump")) {
			transform.position += direction * Time.deltaTime / 0.03f;
		} else {
			// During a jump, forward speed scales with height above the take-off point: 0.5 units
			// up gives half the /0.02 rate, and 1 or more gives the full rate.
			transform.position += direction * Time.deltaTime / 0.02f * Mathf.Clamp(Mathf.Abs(transform.position.y - yPos),0,1);
		}

		transform.Rotate (new Vector3 (0f, h * Time.deltaTime / 0.01f, 0f));

	}

	void Update(){
		nowPlay = anim.GetCurrentAnimatorStateInfo (0);
		// JumpButtonDown only sets a request, which is applied here against this frame's animator
		// state.
		if (buttonDown && !nowPlay.IsName ("jump")) {

			anim.SetTrigger ("Jump");
			yPos = transform.position.y;
			m_Rigidbody.velocity = new Vector3 (m_Rigidbody.velocity.x, m_JumpPower, m_Rigidbody.velocity.z);  
			buttonDown = false;
		}
	}


	public void JumpButtonDown(){
		if (!nowPlay.IsName ("jump")) {
			buttonDown = true;
		}
	}

	public void ShootButtonDown(){
		if (V != -1f && nowPlay.IsName ("idle")) {
			leftFoot.enabled = true;
			anim.SetTrigger ("Attack");
			StartCoroutine (DisLeftFoot ());
		}
	}

	IEnumerator DisLeftFoot(){
		yield return new WaitForSeconds (2f);
		leftFoot.enabled = false;
	}

	// Deactivation stops DisLeftFoot, so a kick cut short ends here.
	void OnDisable(){
		leftFoot.enabled = false;
	}

	public void TransformButtonDown(){
		if (nowPlay.IsName ("idle") || nowPlay.IsName ("run")) {
			anim.SetTrigger ("Transform");
		}
	}



	void OnTriggerEnter(Collider collider){
		if(Constant.instance.mode == 1){
			return;
		}

		// Each RightHand punch takes 0.33 off the drive bar, so three punches remove 0.99.
		if (collider.gameObject.name == "RightHand" && !nowPlay.IsName("attack")) {//hit
			driveBar.DecValue (0.33f);

		}
	}
}
