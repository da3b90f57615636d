using UnityEngine;

/**
	This is a character controller class typically suited for games with enemies.
*/
[RequireComponent (typeof(Rigidbody))]
public class FisicaIA : AIPath {
	/** \name Inspector Variables
	 *\{ */
	
	/** Maximum velocity in the forward direction */
	private float maxForwardSpeed = 3.0f;
	
	/** Maximum velocity in the backward direction */
	private float maxBackwardsSpeed = 3.0f;
	
	/** Maximum velocity in the sideways directions */
	private float maxSidewaysSpeed = 3.0f;
	
	/** How quickly to reach the desired velocity */
	private float maxVelocityChange = 5.0f;
	
	/** Gravity added to the rigidbody in meters/second */
	public float gravity = 10.0f;
	
	/** If true, the character is gradually rotated upright while standing on ground */
	public bool useCentricGravity = false;
	
	public bool canJump = true;
	
	/** How high the character will jump */
	public float jumpHeight = 1.0f;
	
	/** Layers which the character will consider as 'ground' */
	public LayerMask groundLayers;
	
	/** Vector3 forward Forward direction of the character */
	public Vector3 forwardVector = Vector3.forward;
	
	/** In what direction the character should move.
	 * Should be set to a normalized vector or to Vector3.zero.
	 * This may be smaller than a normalized vector for gamepad sticks etc. */
	public Vector3 desiredMovementDirection;
	
	/** In what direction the character should face.
	 * Should be set to a normalized vector or to Vector3.zero.
	 * This may be smaller than a normalized vector for gamepad sticks etc. */
	public Vector3 desiredFacingDirection;
	
	/** Desired velocity in world space. */
	public Vector3 desiredVelocity;
	
	/** How quickly the character will rotate in angles/second */
	public float maxRotationSpeed = 270;
	
	/** If the character's velocity is less than this value, the character will stop */
	public float sleepVelocity = 0.4f;
	
	protected Quaternion alignCorrection = Quaternion.identity;
	
	public bool grounded = false;
	public bool jumpingReachedApex = false;
	private float radio_rayos = 0.1f;
	protected Animator animator;
	public bool jumping = false;
	private float jumptime;
	private Vector3 contactPoint;
	
	private GameObject Teleport;
	/** \} */

	private void Awake () {
		// Rotation is frozen because this script sets the orientation directly, and gravity is off
		// because UpdateVelocity applies its own along the character's local down axis.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = false;
		seeker = GetComponent<Seeker>();
		seeker.pathCallback += OnPathComplete;
		navController = GetComponent<NavmeshController>();
		rigid = rigidbody;
	}
	
	void Start () {
		if (Init.level == 2){
			Physics.IgnoreLayerCollision(15, 0);
			Physics.IgnoreLayerCollision(15, 10);
			Physics.IgnoreLayerCollision(15, 11);
			Physics.IgnoreLayerCollision(15, 12);
		}
		
		Teleport = GameObject.Find("Teleport Ring");
		leprechaunia = GameObject.Find("/LeprechaunIA");
		oogieia = GameObject.Find("/OogieBoogieIA");
		// The inverse of the model's forward rotation maps world directions into the model's
		// frame, so a model whose forward is not +Z still faces its movement.
		alignCorrection = Quaternion.LookRotation(forwardVector, Vector3.up);
		alignCorrection = Quaternion.Inverse(alignCorrection);
		animator = GetComponent<Animator>();
		// The names checked here differ from the names checked for the transform below, so the IA
		// objects fall through to the 3.3 branch.
		if (this.gameObject.name == "Santa claus"){
					maxForwardSpeed = 3.0f;
					maxBackwardsSpeed = 3.0f;
					maxSidewaysSpeed = 3.0f;
		}
		else if (this.gameObject.name == "OogieBoogie"){
					maxForwardSpeed = 2.8f;
					maxBackwardsSpeed = 2.8f;
					maxSidewaysSpeed = 2.8f;
		}
		else{
					maxForwardSpeed = 3.3f;
					maxBackwardsSpeed = 3.3f;
					maxSidewaysSpeed = 3.3f;
		}
		
		if (this.gameObject.name == "LeprechaunIA"){
			tr = GameObject.Find("/LeprechaunIA").transform;
		}
		
		if (this.gameObject.name == "OogieBoogieIA"){
			tr = GameObject.Find("/OogieBoogieIA").transform;
		}
		
		StartCoroutine (RepeatTrySearchPath());
	}
	
	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "objetofisica")
			rigidbody.AddForce(other.transform.forward,ForceMode.Impulse);
	}
	
	/** Adjusts the character's rotation to be aligned with the gravity.
	 * \note Only works when #useCentricGravity is enabled
	 */
	void AdjustToGravity () {
		
		//Change layer to ignore raycast
		int prevLayer = this.gameObject.layer;
		// Layer 2 is Unity's Ignore Raycast layer, so the ground ray cannot hit the character
		// itself; the previous layer is restored at the end.
		this.gameObject.layer = 2;
		
		Vector3 currentNormal = this.transform.up;
		
		// Time.deltaTime*5 gives a blend of about 0.1 at 50 physics steps per second, so the
		// character tilts upright over several steps instead of snapping.
		float lerpPower = Mathf.Clamp01(Time.deltaTime*5);
		
		RaycastHit hit;
		Vector3 newNormal = Vector3.zero;
		for (int i = 0; i < 1; i++) {
			// Cast ray
			Vector3 position = this.transform.position + this.transform.up + Quaternion.AngleAxis(360*i/8.0f, this.transform.up) * (this.transform.right*radio_rayos) + getdesiredVelocity()*0.0f;
			if (Physics.Raycast (position, this.transform.up * -5, out hit, 5, groundLayers.value)) {
				newNormal += Vector3.up;
			}
		}
		newNormal = (currentNormal + newNormal).normalized;
		Vector3 lerpedNormal = (currentNormal + newNormal*lerpPower).normalized;
		float theta = Vector3.Angle(currentNormal, lerpedNormal);
		// Below about 0.01 degrees the cross product is close to zero and its normalized axis is
		// meaningless, so tiny rotations are skipped.
		if (theta > 0.01) {
			Vector3 cross = Vector3.Cross(currentNormal,lerpedNormal).normalized;
			Quaternion rot = Quaternion.AngleAxis(theta, cross);
			this.transform.rotation = rot * this.transform.rotation;
		}
		this.gameObject.layer = prevLayer;
	}
	
	/** Rotates the character towards the direction of movement.
	 * Rotates the character to face desiredFacingDirection (regardless of movement direction) if desiredFacingDirection != Vector3.zero and desiredMovementDirection = Vector3.zero
	 */
	void UpdateFacingDirection () {
		// A facing direction of length 1 fully overrides the movement direction, and length 0
		// leaves only the movement direction.
		float desiredFacingMagn = desiredFacingDirection.magnitude;
		// Interpolate between the direction of movement and facing direction
		Vector3 faceDirection = this.transform.rotation * desiredMovementDirection*(1-desiredFacingMagn) + desiredFacingDirection*desiredFacingMagn;
		
		// Make sure it is aligned with the current gravity
		faceDirection = Util.ProjectOntoPlane(faceDirection, this.transform.up);

		// Align its coordinate system with the character's coordinate system in model space
		faceDirection = alignCorrection * faceDirection;

		// Smoothly adjust the current facing direction towards the new one
		if (faceDirection.sqrMagnitude > 0.1f) {
			Vector3 smoothedFaceDir = Util.ConstantSlerp(this.transform.forward, faceDirection, maxRotationSpeed*Time.deltaTime);
			smoothedFaceDir = Util.ProjectOntoPlane(smoothedFaceDir, this.transform.up);
			
			this.transform.rotation = Quaternion.LookRotation(smoothedFaceDir, this.transform.up);
		}
	}
	
	/** Updates the current velocity of the character.
	 * Applies gravity and moves the character towards its target along the path.
	 */
	void UpdateVelocity () {
	
		// Get a normalized vector aligned with the character
		Vector3 currentVelocity = rigidbody.velocity;
		// Only the horizontal part of the velocity is steered, so gravity and jumps keep their
		// vertical speed.
		currentVelocity = Util.ProjectOntoPlane(currentVelocity, this.transform.up);
		
		bool bloquear = false;
		float ang = -9999f;
		RaycastHit hit;
		float distance_walk_hit = 1f;
		float anchor = 0.6f;
		// The forward ray starts at half height; a hit surface tilted more than 5 degrees counts
		// as a wall, and one steeper than 40 degrees triggers a jump.
		if (Physics.Raycast(this.transform.position + this.transform.up/2, this.transform.forward, out hit,distance_walk_hit,groundLayers)){
			ang = Vector3.Angle(hit.normal,this.transform.up);
			if (ang > 5f)
				bloquear = true;
		}
		
		// One probe looks down 0.6 ahead and one straight down; jump if the ground ahead lies
		// more than 2 units lower, or if nothing is found ahead within 20 units.
		if (Physics.Raycast(this.transform.position + this.transform.up/2 + this.transform.forward*anchor, -this.transform.up, out hit,20,groundLayers)){
			RaycastHit altura2;
			if (Physics.Raycast(this.transform.position + this.transform.up/2, -this.transform.up, out altura2,20,groundLayers)){
				if (altura2.point.y - hit.point.y > 2f){
					jump();
				}
			}
		}
		else{
			jump();
		}
		
		if (bloquear && ang > 40f)
			jump();
		
		// Velocity we want to move with
		Vector3 desiredVelocity;
		
		// Within about 2.83 units of the target (8 squared), velocity is the offset times speed,
		// so it slows down as the character closes in.
		if (Vector3.SqrMagnitude(target.transform.position - this.transform.position) < 8.0f)
		{
					//Hemos llegado al destino
						desiredVelocity = (target.transform.position - this.transform.position) * maxForwardSpeed;
		}else
		if (canMove)  {
			desiredVelocity = CalculateVelocity (GetFeetPosition());
			if (targetDirection != Vector3.zero) {
				//Update rotation
				RotateTowards (targetDirection);
			}
			// Speeds up to sleepVelocity (0.4) become zero to stop jitter near a waypoint.
			if (desiredVelocity.sqrMagnitude <= sleepVelocity*sleepVelocity) {
				desiredVelocity = Vector3.zero;
			}
		}else{
			desiredVelocity = Vector3.zero;
		}
		
		// Speed is sent to the animator before the small push below is added, so that push never
		// shows as walking.
		animator.SetFloat("Speed",desiredVelocity.magnitude);
		if (desiredVelocity.x == 0 && desiredVelocity.y == 0 && desiredVelocity.z == 0){
			// A zero velocity is replaced by a small push along world -Z.
			desiredVelocity.z = -0.5f;
		}
		
		// While a wall is ahead, no steering force is applied and only gravity acts.
		if (!bloquear){
			if (grounded && !jumping) {
				// Force a velocity change towards the desiredVelocity (up to a maximum speed)
				Vector3 velocity = desiredVelocity - currentVelocity;
				// The change per physics step is capped at maxVelocityChange (5), so a full
				// reversal from 3 to -3 takes two steps.
				if (velocity.magnitude > maxVelocityChange)
					 velocity = velocity.normalized * maxVelocityChange;
	    	 	rigidbody.AddForce(velocity, ForceMode.VelocityChange);
			} else {
				Vector3 velocity = desiredVelocity - currentVelocity;
				if (velocity.magnitude > maxVelocityChange)
					 velocity = velocity.normalized * maxVelocityChange;
	    	 	rigidbody.AddForce(velocity, ForceMode.VelocityChange);
			}
		}
		// Gravity is scaled by mass, so as a force it gives the same acceleration of 10 for any
		// mass.
		rigidbody.AddForce(this.transform.up * -gravity * rigidbody.mass);
	}

	public void specialJump () {
		animator.SetBool("Jump",true);
		jumping = true;
		
		// Unlike jump, this ignores grounded and jumping and uses ten times jumpHeight, so it can
		// launch the character in mid-air.
		rigidbody.AddForce(this.transform.up * jumpHeight * 10,ForceMode.VelocityChange);
		jumptime = Time.deltaTime*3;
	}
	
	/** Makes the character jump.
	 * If #grounded is false, this function does nothing.
	 * \note This uses the local Y axis for the jump.
	 */
	public void jump () {
		// Only the ground trigger clears jumping, through setGrounded(true), so a jump cannot
		// repeat until the character lands again.
		if (!jumping && grounded) {
			animator.SetBool("Jump",true);
			jumping = true;
			
			rigidbody.AddForce(this.transform.up * jumpHeight * 4,ForceMode.VelocityChange);
			jumptime = Time.deltaTime*3;
		}
	}
	
	public void setGrounded(bool val){
		grounded = val;
		if (val == true){
			jumping = false;
			jumptime = 0;
			animator.SetBool("Jump",false);
		
		}
	}
	
	/** Counts down the jump timer. */
	void Update () {		
		jumptime -= Time.deltaTime;
		if (jumptime < 0)
			jumptime = 0;
	}
	
	/** Moves the character and sends respawns it when it falls out of the level. */
	void FixedUpdate () {
		if (useCentricGravity) {
			AdjustToGravity();
		}
		UpdateFacingDirection();
		UpdateVelocity();
		
		animator.SetFloat("JumpVelocity", transform.rigidbody.velocity.y*10);
		
		if (!jumpingReachedApex)
		{
			if (transform.rigidbody.velocity.y <= 0)
			{
				jumpingReachedApex = true;
			}
		}
		
		// Anything below y = -20 is moved to the teleport ring with its velocity cleared, so it
		// does not carry fall speed into the respawn.
		if (transform.position.y < -20){
			transform.position = Teleport.transform.position;
			rigidbody.velocity = Vector3.zero;
		}
	}
	
		
	/** Sets #desiredMovementDirection.
	 * Will automatically be normalized if its magnitude is greater than 1 */
	public void setdesiredMovementDirection (Vector3 valor) {
		desiredMovementDirection = valor;
		// Vectors shorter than 1 are kept as they are, so partial stick input gives partial speed.
		if (desiredMovementDirection.magnitude > 1) {
			desiredMovementDirection = desiredMovementDirection.normalized;
		}
	}
	
	/** Sets #desiredFacingDirection.
	 * Will automatically be normalized if its magnitude is greater than 1 */
	public void setdesiredFacingDirection (Vector3 valor) {
		desiredFacingDirection = valor;
		if (desiredFacingDirection.magnitude > 1) {
			desiredFacingDirection = desiredFacingDirection.normalized;
		}
	}
	
	/** Returns a desired velocity based on the desired movement direction.
	 * Adjusted to the current orientation and with #maxForwardSpeed and #maxBackwardsSpeed taken into account
	 */
	public Vector3 getdesiredVelocity () {
		// The zero case returns early because the scaled vector below cannot be normalized.
		if ( desiredMovementDirection == Vector3.zero ) return Vector3.zero;
		else {
			
			//Take the steepest speed (forward or backwards, whatever is larger)
			float steepestSpeed = (desiredMovementDirection.z > 0 ? maxForwardSpeed : maxBackwardsSpeed);
			
			//The X axis (sideways) is stretched since the character is usually faster sideways
			float scaleFactor = steepestSpeed/maxSidewaysSpeed;
			
			//Figure out the direction but with a scaled X axis
			Vector3 stretchedVelocity = new Vector3(desiredMovementDirection.x, 0, desiredMovementDirection.z / scaleFactor).normalized;
			
			//Figure out what the velocity would be in the direction above but still clamped to a square box
			float actualMag = new Vector3(stretchedVelocity.x, 0, stretchedVelocity.z * scaleFactor).magnitude * maxSidewaysSpeed;
			
			//Scale it up to be inside the box
			Vector3 desiredMoveDir = desiredMovementDirection * actualMag;
			
			//Correct it for the rotation of the character
			return transform.rotation * desiredMoveDir;
		}
	}
}
