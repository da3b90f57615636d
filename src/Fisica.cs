/*
 * A Rigidbody character controller. Two setters store the movement and facing input, each clamped
 * to length 1. Each FixedUpdate can first re-align the up vector, then turns the body toward the
 * facing direction and steers its velocity with capped velocity-change forces, adding its own
 * gravity. Update counts down the jump timer and the shared Init.supervelocidad counter, and hides
 * the "santapower" object once that counter is zero. jump() starts a jump only while jumptime is
 * zero. setGrounded clears the jump state after landing once that timer has run out.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class Fisica : MonoBehaviour
{
		// User Inputs
	public Vector3 desiredMovementDirection;
	public Vector3 desiredFacingDirection;
	public Vector3 desiredVelocity;
	private GameObject power;
	
	
	// Movement limits
	private float maxForwardSpeed = 3f;
	private float maxBackwardsSpeed = 3f;
	private float maxSidewaysSpeed = 3f;
	
	private float maxVelocityChange = 5f;
	
	public float gravity = 10f;
	protected Animator animator;
	public bool canJump = true;
	public float jumpHeight = 1f;
	
	public Vector3 forwardVector = Vector3.forward;
	public float maxRotationSpeed = 270f;
	
	//Variables for methods
	public bool grounded = false;
	public bool jumping;
	private float jumptime;
	public bool jumpingReachedApex;
	public bool useCentricGravity = false;
	protected Quaternion alignCorrection;
	private Vector3 contactPoint;
	private float radio_rayos = 0.1f; // if you have lot of object colliders in scene you must reduce this value
	public LayerMask groundLayers;
	private GameObject Teleport;
	private AudioSource audioStep;
	private AudioSource jumpsound;

	// This function just makes sure we have a few essentials set on our rigidbody
	void Awake ()
	{
		// Rotation is frozen so only this script turns the body, and built-in gravity is off
		// because UpdateVelocity applies its own.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = false;
		power = GameObject.Find("santapower");
		// Needs at least two AudioSources: index 0 plays footsteps and index 1 plays the jump
		// sound. With fewer, Awake throws.
		AudioSource[] sources = GetComponents<AudioSource>();
		audioStep = sources[0];
		jumpsound = sources[1];

	}
	
	
	// Use this for initialization
	void Start ()
	{
		alignCorrection = new Quaternion();
		alignCorrection.SetLookRotation(forwardVector, Vector3.up);
		// Inverse of the rotation that looks along forwardVector, used to map facing directions
		// into that frame; with the default Vector3.forward it is the identity.
		alignCorrection = Quaternion.Inverse(alignCorrection);
		animator = GetComponent<Animator>();
		Teleport = GameObject.Find("Teleport Ring");
		
		// The object's name picks the speed and overrides the field defaults of 3.
		if(this.gameObject.name == "Santa claus")
		{
			maxForwardSpeed = 4f;
			maxBackwardsSpeed = 4f;
			maxSidewaysSpeed = 4f;
		}
		else
			if(this.gameObject.name == "OogieBoogie")
		{
			maxForwardSpeed = 2.8f;
			maxBackwardsSpeed = 2.8f;
			maxSidewaysSpeed = 2.8f;
		}
		else
		{
			maxForwardSpeed = 3.3f;
			maxBackwardsSpeed = 3.3f;
			maxSidewaysSpeed = 3.3f;
		}
		
	}

	void AdjustToGravity ()
	{
		int oldLayer=gameObject.layer;
		// Layer 2 is Unity's Ignore Raycast layer; the original layer is restored at the end.
		gameObject.layer=2;
		
		Vector3 currentUpVector = transform.up;
		float tempalignSpeed = Mathf.Clamp01(Time.deltaTime * 5);
		RaycastHit hit;
		Vector3 desiredUpVector = Vector3.zero;

		// Runs once (i = 0), so the ray starts transform.right * radio_rayos to the side; the
		// velocity term is multiplied by zero.
		for (int i = 0; i < 1; ++i)
		{
		    // Create this point outside a radius around player.
		    Vector3 offset = Quaternion.AngleAxis(360 * i / 8f, transform.up) * (transform.right * radio_rayos) + getdesiredVelocity()*0f;
		    Vector3 fromPosition=transform.position + transform.up + offset;
			if (Physics.Raycast(fromPosition, transform.up*-5, out hit, 5, groundLayers.value))
			{
				desiredUpVector =  Vector3.up;
			}
		}

		desiredUpVector = (currentUpVector + desiredUpVector).normalized;
		// Moves up by a fraction of the way; at deltaTime 0.02 the fraction is 0.1.
		Vector3 newUpVector = (currentUpVector + (desiredUpVector * tempalignSpeed)).normalized;

		float angle = Vector3.Angle(currentUpVector, newUpVector);

		// Small angles are skipped, since their cross product would be near zero and unsafe to
		// normalize.
		if (angle > .01f)
		{
			Vector3 cross = Vector3.Cross(currentUpVector, newUpVector).normalized;
			Quaternion q = Quaternion.AngleAxis(angle, cross);
			transform.rotation = q * transform.rotation;
		}
		gameObject.layer=oldLayer;
	}
		
	
	void UpdateFacingDirection ()
	{
		// Determine the desired facing direction
		float desiredFacingDirectionWeight = desiredFacingDirection.magnitude;
		// The facing input's magnitude is a blend weight: at 1 the body faces
		// desiredFacingDirection, and at 0 it faces the movement input rotated into world space.
		Vector3 newFacingDirection = transform.rotation * desiredMovementDirection * (1 - desiredFacingDirectionWeight) + (desiredFacingDirection * desiredFacingDirectionWeight);
		newFacingDirection = Util.ProjectOntoPlane(newFacingDirection, transform.up);
		
		// Adjust for the gravity axis
		newFacingDirection = alignCorrection * newFacingDirection;
		
		// Sanity check to avoid a crash
		if (newFacingDirection.sqrMagnitude > .1f)
		{
			// Smoothly transition the transform.forward vector to a new direction, while also
			// making sure that it remains on the plane described by transform.up
			Vector3 adjustedForwardDirection = Util.ConstantSlerp(transform.forward, newFacingDirection, maxRotationSpeed * Time.deltaTime);
			adjustedForwardDirection = Util.ProjectOntoPlane(adjustedForwardDirection, transform.up);
			Quaternion adjustedRotation = new Quaternion();
			adjustedRotation.SetLookRotation(adjustedForwardDirection, transform.up);
			transform.rotation = adjustedRotation;
		}
	}

	void UpdateVelocity ()
	{
		// Compare the current velocity with the desired velocity and add a relative force
		
		// First, the current velocity of the player, but only the component that is perpendicular to transform.up
		Vector3 velocity = rigidbody.velocity;
		velocity = Util.ProjectOntoPlane(velocity, transform.up);
		
		// Footsteps play while horizontal speed exceeds about 0.32 (squared 0.1) and stop
		// otherwise.
		if(velocity.sqrMagnitude > .1f)
			{
				if(!audioStep.isPlaying)
					{audioStep.Play();}
			}
				else
		{if(audioStep.isPlaying)
			{
				
					audioStep.Stop();
				
				}
		}
		bool bloquear = false;
		RaycastHit collision;
		float distance_walk_hit = 0.5f;
		// Casts half a unit ahead from half height; a surface whose normal is more than 5 degrees
		// from up counts as a wall, and steering is skipped that step, though gravity still
		// applies.
		if (Physics.Raycast(transform.position + transform.up/2, transform.forward, out collision, distance_walk_hit))
		{
			if(Vector3.Angle(collision.normal,transform.up)>5f) bloquear = true;
		}
		// Calculate the velocity change required to reach the desired velocity
		Vector3 difference= Util.ProjectOntoPlane(getdesiredVelocity(), transform.up);
		// The animator's Speed uses the desired speed before the level multipliers below.
		animator.SetFloat("Speed",difference.magnitude);
		// Levels 1 and 4 with super speed active move 1.6x faster; level 3 moves 2.5x faster above
		// height 20.
		if(Init.level == 1 || Init.level == 4)
			if(Init.supervelocidad>0)
				difference = difference*1.6f;
		if(Init.level == 3)
		if(transform.position.y > 20)
			difference = difference*2.5f;
		
			if(bloquear==false)
			{
				if (grounded && !jumping)
		{
			
			Vector3 changeRequired = difference - velocity;
			// Caps each step's change; a needed change of 8 is scaled to 5. VelocityChange ignores
			// mass.
			if (changeRequired.magnitude > maxVelocityChange)
			{
				changeRequired = changeRequired.normalized * maxVelocityChange;
			}
			rigidbody.AddForce(changeRequired, ForceMode.VelocityChange);
		} 
		else // airborne steering
		{
			Vector3 changeRequired = difference - velocity;
			if (changeRequired.magnitude > maxVelocityChange)
			{
				changeRequired = changeRequired.normalized * maxVelocityChange;
			}
			rigidbody.AddForce(changeRequired, ForceMode.VelocityChange);
		}
			}
		
		// Add gravity
		if(transform.position.y > 20) rigidbody.AddForce(transform.up * -(gravity/2) * rigidbody.mass);
		else
		rigidbody.AddForce(transform.up * -gravity * rigidbody.mass);
			
	}

	public void jump()
	{
		// On levels 2 and 3 with super speed, grounded and canJump are not checked; level 3 jumps
		// with 20x jumpHeight and uses up the power.
		if(Init.supervelocidad>0 && (Init.level==2 || Init.level==3))
		{
			if(Init.level==2)
			{
			
			if(jumptime==0)
			{
				jumping=true;
				rigidbody.AddForce(transform.up*jumpHeight*2.5f, ForceMode.VelocityChange);
				// The timer is worth four frames; until Update counts it to zero, setGrounded
				// keeps jumping set, so contact at takeoff does not end the jump.
				jumptime = Time.deltaTime*4;
			}
			}
			
			
			
			if(Init.level==3)
			{
			
			if(jumptime==0)
			{
				jumping=true;
				rigidbody.AddForce(transform.up*jumpHeight*20f, ForceMode.VelocityChange);
				jumptime = Time.deltaTime*10;
				if(Init.supervelocidad>0)
				{
					Init.supervelocidad=0;
					power.active=false;
				}
			}
			}
			
		}
		else
		{		if(canJump && !jumping && grounded && (jumptime==0) && !animator.GetBool("Jump"))
		{
			
			if(!jumpsound.isPlaying)
				jumpsound.Play();
			
			jumping=true;
			// With jumpHeight 1 this adds 4 units/s straight up along transform.up.
			rigidbody.AddForce(transform.up*jumpHeight*4f, ForceMode.VelocityChange);
			jumptime = Time.deltaTime*4;
		}
		}
		
	}
	
	public void setGrounded(bool val)
	{
		grounded = val;
		// Landing resets the jump only once the timer has expired.
		if(val && jumptime<=0)
		{
			jumping = false;
			jumptime=0;
			animator.SetBool("Jump", false);
		}
	}

	// Update is called once per frame
	void Update ()
	{	

			
			//jumping
		jumptime-=Time.deltaTime;
		// Clamped to exactly zero because jump() tests jumptime == 0.
		if(jumptime<0)
			jumptime=0;
		
		if(Init.supervelocidad == 0 && power.active)
				power.active=false;
		
		// supervelocidad is a frame count, lowered by one per Update.
		if(Init.supervelocidad>0)
		{
			Init.supervelocidad--;
			if(Init.supervelocidad==0)
				power.active=false;
		}
	}

	void FixedUpdate()
	{
		if(useCentricGravity)
		{
			AdjustToGravity();
		}
		UpdateFacingDirection();
		UpdateVelocity();
		animator.SetFloat("JumpVelocity", transform.rigidbody.velocity.y*10);
		// This class only ever sets this flag true.
		if(!jumpingReachedApex){
			if(transform.rigidbody.velocity.y<=0){
				jumpingReachedApex=true;
			}
			}
		// Falling below -20 moves the body to the "Teleport Ring" object.
		if(transform.position.y < -20)
		{
			transform.position= Teleport.transform.position;
		}
	}
	public void setdesiredMovementDirection(Vector3 valor)
	{
		desiredMovementDirection = valor;
		// Longer inputs are clamped to 1, so the length means a fraction of full speed.
		if (desiredMovementDirection.magnitude > 1f)
		{
		    desiredMovementDirection = desiredMovementDirection.normalized;
		}
	}
	
	public void setdesiredFacingDirection(Vector3 valor)
	{
		desiredFacingDirection = valor;
		if (desiredFacingDirection.magnitude > 1f)
		{
		    desiredFacingDirection = desiredFacingDirection.normalized;
		}
	}

public Vector3 getdesiredVelocity(){
	if(desiredMovementDirection == Vector3.zero)
	{
		return Vector3.zero;
	}
	else
	{
		// Speeds form an ellipse, with the forward or backward limit on z and the sideways limit
		// on x. With all limits 4 and input (0,0,0.5): temp = (0,0,1), Length = 4, and the target
		// is (0,0,2).
		float zAxisEllipseMultiplier = (desiredMovementDirection.z > 0 ? maxForwardSpeed : maxBackwardsSpeed) / maxSidewaysSpeed;
		Vector3 temp = new Vector3(desiredMovementDirection.x, 0, desiredMovementDirection.z / zAxisEllipseMultiplier).normalized;
		float Length = new Vector3(temp.x, 0, temp.z * zAxisEllipseMultiplier).magnitude * maxSidewaysSpeed;
		Vector3 targetVelocity = desiredMovementDirection * Length;
		// Turns the local target velocity into world space.
		return transform.rotation * targetVelocity;
	}
		
}
}
