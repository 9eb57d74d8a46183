/*
 * Drives a physics character that moves by steering the chuizi body around man. Update makes the
 * camera follow man and poses the arms and head. FixedUpdate pushes chuizi toward man's position
 * plus the controller offset _armpos. While chuizi touches ground, that same offset is instead
 * applied to man as an opposite force. The chuizi and guanziman components set the ground flags
 * through the TouchGround and ExitGround methods. GameInit must run before Update or FixedUpdate,
 * because it caches the rigidbodies and the camera they use.
 */
using UnityEngine;

public class GameMan : MonoBehaviour {

	private Transform  mainCamera;
	public  GameObject  man;
	private Rigidbody2D manRigi;

	public  GameObject chuizi;
	public  GameObject chuiziP;
	private Rigidbody2D chuiziRigi;
	private Rigidbody2D chuiziPRigi;

	public 	GameObject arm1;
	public  GameObject arm2;
	public  Transform  handPos1;
	public  Transform  handPos2;
	/// <summary>
	/// Offset from man to chuizi's target, set by SetControllerPos and ResetChuizi. Its length
	/// reaches maxArmDis when the input length equals maxControllerDis.
	/// </summary>
	private Vector3    _armpos = new Vector3 ();


	private bool controllerMove;
	public float rotSpeed = 20f;
	public float posSpeed = 20f;
	private Vector3 chuiziPos = new Vector3();
	/// <summary>
	/// Target z angle for chuizi in degrees. ResetChuizi sets it back to 180.
	/// </summary>
	private float   chuiziRot = 180;

	public float manForcex = 20f;
	public float manForcey = 20f;

	/// <summary>
	/// Serves as two dead zones: input shorter than this gives zero reach, and the camera does not
	/// follow while closer than this to man.
	/// </summary>
	private float minCposDis = 10f;

	/// <summary>
	/// The landing latch makes the landing sound play once. UpdateGroundCheck clears it after
	/// chuizitou moves more than 20 units vertically from _onChuiziGroundPos.
	/// </summary>
	private bool _onChuiziGround;
	private float _onChuiziGroundPos;
	private double _forceSoundTime;
	private bool chuiziGround;

	private bool _onGuanziGround;
	private float _onGuanziGroundPos;
	private double _forceSoundTime2;
	private bool guanziGround;

	public GameObject chuizitou;
	public GameObject head_right;
	public GameObject head_left;

	private bool win;

	// Use this for initialization
	void Start () {
	}

	public void GameInit(){
		manRigi = man.GetComponent<Rigidbody2D> ();
		chuiziRigi = chuizi.GetComponent<Rigidbody2D> ();
		mainCamera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// At 60 fps, t is 0.0167/0.1, so the camera closes about a sixth of the gap each frame.
		// Lerp clamps t at 1, so below 10 fps the camera snaps to man.
		if (Vector2.Distance (mainCamera.localPosition, man.transform.localPosition) > minCposDis) {

			uiTools.setLocalPositionXY (
				mainCamera,
				Mathf.Lerp (mainCamera.localPosition.x, man.transform.localPosition.x, Time.deltaTime / 0.1f),
				Mathf.Lerp (mainCamera.localPosition.y, man.transform.localPosition.y, Time.deltaTime / 0.1f)
			);
		}
		UpdateArm ();
		UpdateHead ();
    }

	void FixedUpdate(){
		UpdateChuiziPos();

		UpdateGroundCheck ();
	}

	public void SetControllerPos(Vector2 cpos ){

		if (win) {
			return;
		}

		// Example: an input of length 40 gives dis = (40-10)/(70-10)*110 = 55, so _armpos points
		// along cpos with length 55.
		float rot = FuncTools.Vector2ToAngle (cpos);
		float dis = 0;
		if (cpos.magnitude > minCposDis) {
			dis = ((cpos.magnitude - minCposDis) / (GameConstance.maxControllerDis - minCposDis)) * GameConstance.maxArmDis;          
		}
        
		Vector3 v3 = new Vector3 (cpos.x, cpos.y, 0f);
		// Zero input skips the division, so _armpos becomes zero.
		if( v3.magnitude > 0 ){
			v3 *= dis/v3.magnitude ;
		}
		_armpos = v3 ;
		chuiziRot   = rot;
		controllerMove = true;	
	}

	public void UnsetController(){
		controllerMove = false;		
	}

	void UpdateChuiziPos(){

		chuiziPos = man.transform.localPosition + _armpos;


		// With chuizi on the ground, it is turned to point away from man, and the position error
		// pushes man the opposite way, so man moves relative to the planted chuizi.
		if (this.chuiziGround) {

			chuiziRot = FuncTools.Vector2ToAngle(chuizi.transform.localPosition - man.transform.localPosition);


			// dr is the target minus chuizi's angle after FuncTools.GetNormalAngles. Scaled by
			// rotSpeed, it is clamped to ±800 degrees per second.
			float dr =  chuiziRot - FuncTools.GetNormalAngles( chuizi.transform.localRotation.eulerAngles.z );
			dr = FuncTools.GetNormalAngles( dr );

			chuiziRigi.angularVelocity = Mathf.Clamp( dr * rotSpeed ,  -800f , 800f );

			if (guanziGround) {
			} else {

					// When only chuizi is grounded and within 3 degrees of its target, its spin is
					// replaced by a small fixed 0.3.
					if (Mathf.Abs (dr) < 3f) {
						chuiziRigi.angularVelocity = 0.3f;
					}
			}


			// Example: an error of (10,0), posSpeed 20 and a 0.02 step give epos (4,0). Negated
			// and multiplied by manForcex 20, that yields a force of (-80,0) on man.
			Vector3 epos = (chuiziPos - chuizi.transform.localPosition) * posSpeed * Time.fixedDeltaTime;

			Vector2 c = (new Vector2(epos.x, epos.y) * (-1));

			Vector2 c2 = new Vector2 ( c.x * manForcex, c.y * manForcey);
			manRigi.AddForce(c2);
		}else {
			// In the air, chuizi's velocities are set directly from the angle and position errors,
			// so it chases its target each physics step.
			float dr =  chuiziRot - chuizi.transform.localRotation.eulerAngles.z ;
			dr = FuncTools.GetNormalAngles( dr );

			chuiziRigi.angularVelocity = dr * rotSpeed;

			Vector3 epos = (chuiziPos - chuizi.transform.localPosition);
			chuiziRigi.velocity        = epos * posSpeed;
		}



		float manRot = 0; 
		if (manRigi.velocity.x > 0) {
			manRot = -10;
		} else if (manRigi.velocity.x < 0) {
			manRot = 10;
		}


		// man's z rotation is clamped to ±5 degrees after FuncTools.GetNormalAngles, which keeps
		// the body near upright.
		float manChuiziRot = manRigi.transform.localRotation.eulerAngles.z;
		manChuiziRot = FuncTools.GetNormalAngles (manChuiziRot);
		manChuiziRot = Mathf.Clamp (manChuiziRot, -5, 5);

		uiTools.setLocalRotationZ (manRigi.transform, manChuiziRot );
	}

	/// <summary>
	/// Stops chuizi on contact. Sounds play only on the first contact since the latch cleared.
	/// Random.Range(0,10) returns 0 to 9, so a force sound has a 1-in-10 chance, at most once every
	/// 3 seconds.
	/// </summary>
	public void OnChuiziTouchGround(){
		chuiziGround = true;
		chuiziRigi.velocity = Vector2.zero;
		if (!_onChuiziGround) {
			if ( (Constance.GetCurrentTime() - _forceSoundTime > 3) && Random.Range (0, 10) <= 0  ) {
				this.PlayForceSound ();
				_forceSoundTime = Constance.GetCurrentTime ();
			}

			soundManager.playSound (GameSounds.Climb);
			_onChuiziGround = true;
			_onChuiziGroundPos =chuizitou.transform.position.y;
		}
	}

	public void OnChuiziExitGround(){
		chuiziGround = false;
	}


	public void OnGuanziTouchGround(){
		guanziGround = true;
		if (!_onGuanziGround) {
			if ( (Constance.GetCurrentTime() - _forceSoundTime2 > 3) && Random.Range (0, 10) <= 0  ) {
				this.PlayForceSound ();
				_forceSoundTime2 = Constance.GetCurrentTime ();
			}
			soundManager.playSound (GameSounds.Knock);
			_onGuanziGround = true;
			// Records man's height so UpdateGroundCheck can release the latch after a 20-unit
			// vertical move.
			_onGuanziGroundPos = man.transform.localPosition.y;
		}
	}

	public void OnGuanziExitGround(){
		guanziGround = false;
	}

	void UpdateArm(){
		// Each arm is turned toward its hand point, adding 180 and subtracting man's rotation. Its
		// sprite is then stretched to the arm-to-hand distance, with width fixed at 10.
		float rot1 = 180 + FuncTools.Vector2ToAngle (handPos1.position - arm1.transform.position) - man.transform.localRotation.eulerAngles.z ;
		float arm1Rot = FuncTools.GetNormalAngles(  rot1 );
		float arm2Rot = FuncTools.GetNormalAngles( 180 + FuncTools.Vector2ToAngle (handPos2.position - arm2.transform.position) - man.transform.localRotation.eulerAngles.z );


		uiTools.setLocalRotationZ (arm1, arm1Rot);
		uiTools.setLocalRotationZ (arm2, arm2Rot);


		arm1.GetComponent<SpriteRenderer> ().size = new Vector2 ( 10 , Vector2.Distance (handPos1.position, arm1.transform.position));
		arm2.GetComponent<SpriteRenderer> ().size = new Vector2 ( 10 , Vector2.Distance (handPos2.position, arm2.transform.position));
	}

	private void PlayForceSound(){
		// Integer Random.Range(0,2) gives 0 or 1, so each force sound has even odds.
		int rand = Random.Range (0, 2);
		if (rand <= 0) {
			soundManager.playSound (GameSounds.Force1);
		} else {
			soundManager.playSound (GameSounds.Force2);
		}
	}

	private void UpdateGroundCheck(){
		Vector3 manpos = man.transform.localPosition;
		// 2 * 100 / 10 is integer math and equals 20.
		if (Mathf.Abs (manpos.y - _onGuanziGroundPos) > ( 2 * 100 / 10 ) ) {
			_onGuanziGround = false;
		}

		if (Mathf.Abs (chuizitou.transform.position.y -_onChuiziGroundPos) > (2*100 / 10)) {
			_onChuiziGround = false;

		}

	}

	private void UpdateHead(){
		// When chuizi is within 5 of man's x, neither branch runs, so the last head shown stays
		// active.
		if (chuizi.transform.localPosition.x >=  man.transform.localPosition.x + 5) {
			head_right.SetActive (true);
			head_left.SetActive (false);
		} else if (chuizi.transform.localPosition.x < man.transform.localPosition.x - 5) {
			head_right.SetActive (false);
			head_left.SetActive (true);
		}
	}

	/// <summary>
	/// Puts chuizi on man, facing 180, with a tiny downward _armpos so it hangs below until input
	/// arrives.
	/// </summary>
	public void ResetChuizi(){
		chuiziRigi.velocity       = Vector2.zero;
		chuiziRigi.angularVelocity  = 0;
		chuiziPos                 = Vector3.zero;
		chuiziRot                 =  180;
		uiTools.setLocalRotationZ (chuizi.transform, chuiziRot);
		_armpos = new Vector3 (0, -1f, 0);
		uiTools.setLocalPositionXY (chuizi.transform,man.transform.localPosition.x,man.transform.localPosition.y );

	}

	public void _Reset(){
		manRigi.velocity = Vector2.zero;
		manRigi.angularVelocity = 0;
	}

	/// <summary>
	/// Reverses GameWin: the bodies become dynamic again and gravity returns to 1.5. Then man is
	/// placed at the origin and chuizi is reset onto him.
	/// </summary>
	public void Restart(){
		manRigi.isKinematic = false;
		manRigi.bodyType    = RigidbodyType2D.Dynamic;

		chuiziRigi.isKinematic = false;
		chuiziRigi.bodyType = RigidbodyType2D.Dynamic;
		manRigi.gravityScale = 1.5f;


		_Reset();
		uiTools.setLocalPositionXY (man.transform, 0, 0);
		ResetChuizi();
		win = false;
	}

	/// <summary>
	/// Moves the camera with man so the camera-follow does not sweep across the level.
	/// </summary>
	public void Reset(Vector2 pos){
		_Reset ();
		uiTools.setLocalPositionXY (man.transform, pos.x, pos.y);
		uiTools.setLocalPositionXY (mainCamera, pos.x, pos.y);
		ResetChuizi ();

	}

	public Vector2 GetPosition(){
		return man.transform.localPosition;
	}

	/// <summary>
	/// Makes both bodies kinematic and sends them upward at 200 units per second. win then makes
	/// SetControllerPos ignore input.
	/// </summary>
	public void GameWin(){
		manRigi.isKinematic = true;
		manRigi.gravityScale = 0;
		manRigi.angularVelocity = 0;
		manRigi.velocity        = new Vector2 (0, 200);

		chuiziRigi.isKinematic = true;
		chuiziRigi.angularVelocity = 0;
		chuiziRigi.velocity        = new Vector2(0, 200);
		win = true;
	}
}
