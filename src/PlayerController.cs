/*
 * Drives a side-on character: FixedUpdate turns the arrow keys and Z into moveDirection, applies
 * gravity, picks animations and walking audio, then moves the CharacterController, while Update
 * resizes the controller, runs the X charge-and-release that spawns mimicBomb, times the lid,
 * clamps health and reloads scene 0. Both methods share state through public flags such as
 * jumping, falling, stationary, hurt and standTimer, so what one sets is read by the other on a
 * later call. OnControllerColliderHit starts the hurt state that FixedUpdate plays out and clears.
 * Movement stays in the y-z plane because x is forced to zero after each move.
 */
using Boo.Lang.Runtime;
[System.Serializable]
public class PlayerController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Velocity in units per second; y carries over between FixedUpdate calls so gravity
	/// accumulates, while z is reset to 0 whenever neither arrow is held.
	/// </summary>
	private UnityEngine.Vector3 moveDirection = new UnityEngine.Vector3(0f, 0f, 0f);
	
	public int speed = 14;
	
	public float jumpSpeed = 30;
	
	/// <summary>
	/// 1 while airborne and 0 when grounded, subtracted from moveDirection.y once per FixedUpdate,
	/// so it is a per-step decrement rather than a per-second acceleration.
	/// </summary>
	public int grav = 0;
	
	/// <summary>
	/// 0 faces negative z (left) and 1 faces positive z (right); turning follows it in 5-degree
	/// steps between 0 and 180.
	/// </summary>
	public int myDirection = 1;
	
	public bool stationary = true;
	
	/// <summary>
	/// Steps left in the stand-up before walking starts; it only counts down while an arrow is
	/// held.
	/// </summary>
	public int standTimer = 0;
	
	public int dropTimer = 0;
	
	/// <summary>
	/// Edge latch so holding Z gives at most one jump per press.
	/// </summary>
	public int press_z = 0;
	
	public int jumping = 0;
	
	public int falling = 0;
	
	public int turning = 0;
	
	public int walking = 0;
	
	public int press_x = 0;
	
	/// <summary>
	/// Grows by 0.1 per Update while X is held and is handed to the spawned object as its charge.
	/// </summary>
	public float charging = 0;
	
	/// <summary>
	/// Updates left before the lid closes; reset to 60 on X and counted down only while X is up.
	/// </summary>
	public int lidtimer = 0;
	
	public int lidclosed = 1;
	
	public float wherewas = 0;
	
	public int crud = 0;
	
	public int hurt = 0;
	
	public UnityEngine.GameObject mimicBomb;
	
	public int health = 50;
	
	public UnityEngine.AudioClip sfx_shoot;
	
	public UnityEngine.AudioClip sfx_stand;
	
	public UnityEngine.AudioClip sfx_jump;
	
	public UnityEngine.AudioClip sfx_drop;
	
	public UnityEngine.AudioClip sfx_open;
	
	public UnityEngine.AudioClip sfx_close;
	
	public UnityEngine.AudioClip sfx_walk;
	
	public UnityEngine.AudioClip sfx_hurt;
	
	public PlayerController()
	{
	}
	
	public virtual void Start()
	{
		this.animation.wrapMode = UnityEngine.WrapMode.Once;
		// ClampForever holds the last frame of Stand, Drop and Jump until another CrossFade
		// replaces the pose.
		this.animation["Stand"].wrapMode = UnityEngine.WrapMode.ClampForever;
		this.animation["Drop"].wrapMode = UnityEngine.WrapMode.ClampForever;
		this.animation["Jump"].wrapMode = UnityEngine.WrapMode.ClampForever;
		this.animation["Hurt"].wrapMode = UnityEngine.WrapMode.Once;
		this.animation["Fall"].wrapMode = UnityEngine.WrapMode.Loop;
		this.animation["Walk"].wrapMode = UnityEngine.WrapMode.Loop;
	}
	
	public virtual void ResetGame()
	{
		UnityEngine.Application.LoadLevel(0);
	}
	
	public virtual void FixedUpdate()
	{
		// At 5 degrees per step a full 180-degree turn takes 36 fixed steps.
		if (this.myDirection == 0 && this.turning < 180)
		{
			this.transform.Rotate(0f, 5f, 0f);
			this.turning = this.turning + 5;
		}
		if (this.myDirection == 1 && this.turning > 0)
		{
			this.transform.Rotate(0f, -5f, 0f);
			this.turning = this.turning - 5;
		}
		UnityEngine.CharacterController charCon = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Z) && press_z == 0)
		{
			press_z = 1;
			// Jumping needs the character stood up, so a stationary one cannot jump.
			if (charCon.isGrounded && this.jumping == 0 && !this.stationary)
			{
				this.moveDirection.y = this.jumpSpeed;
				this.audio.PlayOneShot(this.sfx_jump);
			}
		}
		if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.Z) && press_z == 1)
		{
			press_z = 0;
		}
		// Letting go of Z early cuts upward speed to 2, so a shorter press gives a lower jump.
		if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.Z) && this.moveDirection.y > 2)
		{
			this.moveDirection.y = 2;
		}
		if (this.moveDirection.y > 0)
		{
			this.jumping = 1;
			this.falling = 0;
		}
		if (this.moveDirection.y < 0)
		{
			this.jumping = 0;
			this.falling = 1;
		}
		// Being grounded overrides the flags just set from the sign of y.
		if (charCon.isGrounded)
		{
			this.jumping = 0;
			this.falling = 0;
			this.grav = 0;
		}
		else
		{
			this.grav = 1;
		}
		// After a landing, a large downward speed is cut to -1, and with grav 0 it holds there,
		// keeping a small downward push each Move.
		if (this.falling == 0 && this.moveDirection.y < -1)
		{
			this.moveDirection.y = -1;
		}
		// Example: a jump sets y to 30, then each airborne step takes 1 off, so it rises for about
		// 30 steps unless Z is released.
		this.moveDirection.y = this.moveDirection.y - this.grav;
		if (this.hurt == 0)
		{
			if (this.jumping == 1)
			{
				this.animation.CrossFade("Jump");
				this.walking = 0;
			}
			if (this.falling == 1 && this.standTimer == 0)
			{
				this.animation.CrossFade("Fall");
				this.walking = 0;
			}
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
			{
				// The first press only starts the stand-up; the else branch below already counts
				// standTimer from 20 to 19 in the same step.
				if (this.stationary == true)
				{
					this.animation.CrossFade("Stand");
					this.audio.PlayOneShot(this.sfx_stand);
					this.standTimer = 20;
					this.stationary = false;
					this.lidclosed = 1;
					this.lidtimer = 0;
				}
				if (this.stationary == false && this.standTimer == 0)
				{
					this.moveDirection.z = -this.speed;
					this.myDirection = 0;
					if (charCon.isGrounded)
					{
						this.animation.CrossFade("Walk");
						this.walking = 1;
					}
				}
				else
				{
					this.standTimer = this.standTimer - 1;
				}
			}
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
			{
				if (this.stationary == true)
				{
					this.animation.CrossFade("Stand");
					this.audio.PlayOneShot(this.sfx_stand);
					this.standTimer = 20;
					this.stationary = false;
					this.lidclosed = 1;
					this.lidtimer = 0;
				}
				if (this.stationary == false && this.standTimer == 0)
				{
					this.moveDirection.z = this.speed;
					this.myDirection = 1;
					if (charCon.isGrounded)
					{
						this.animation.CrossFade("Walk");
						this.walking = 1;
					}
				}
				else
				{
					this.standTimer = this.standTimer - 1;
				}
			}
			// The walk loop starts only when this AudioSource is idle; otherwise looping is
			// switched off so the current clip ends on its own.
			if (this.walking == 1 && !this.audio.isPlaying)
			{
				this.audio.clip = this.sfx_walk;
				this.audio.Play();
				this.audio.loop = true;
			}
			else
			{
				this.audio.loop = false;
			}
			// With both arrows up on the ground the character drops back to stationary, which
			// Update uses to shrink the controller and allow shooting.
			if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow) && !UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
			{
				this.moveDirection.z = 0f;
				if (this.jumping == 0 && this.falling == 0 && !this.stationary)
				{
					this.animation.CrossFade("Drop");
					this.audio.PlayOneShot(this.sfx_drop);
					this.walking = 0;
					this.standTimer = 0;
					this.stationary = true;
				}
			}
		}
		if (this.hurt == 1)
		{
			// While Hurt plays the character is pushed 5 units per second against its facing; hurt
			// clears once the Once-mode clip ends.
			if (this.animation.IsPlaying("Hurt"))
			{
				if (this.myDirection == 0)
				{
					this.moveDirection.z = 5f;
				}
				if (this.myDirection == 1)
				{
					this.moveDirection.z = -5f;
				}
			}
			else
			{
				this.hurt = 0;
				this.animation.CrossFade("Drop");
			}
		}
		charCon.Move(this.moveDirection * UnityEngine.Time.deltaTime);
		// Counts steps where a falling character is still at the height Update recorded.
		if (this.falling == 1)
		{
			if (this.transform.position.y == this.wherewas)
			{
				++this.crud;
			}
		}
		UnityEngine.Vector3 position = this.transform.position;
		position.x = 0f;
		this.transform.position = position;
		// A stationary character's height is snapped to the nearest whole unit.
		if (this.stationary == true)
		{
			UnityEngine.Vector3 stationaryPosition = this.transform.position;
			stationaryPosition.y = UnityEngine.Mathf.Round(this.transform.position.y);
			this.transform.position = stationaryPosition;
		}
	}
	
	public virtual void Shoot()
	{
		UnityEngine.Transform instance = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.mimicBomb, this.transform.position, this.transform.rotation);
		// The clone is placed at the fixed point (0, 0, 1), not at the character.
		instance.transform.position = new UnityEngine.Vector3(0f, 0f, 1f);
	}
	
	public virtual void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Enemy")
		{
			// Each Enemy contact costs 3 health and restarts Hurt; Update later clamps health to
			// at least 0.
			this.health = this.health - 3;
			this.animation.Play("Hurt");
			this.hurt = 1;
			if (this.hurt == 1)
			{
				this.audio.PlayOneShot(this.sfx_hurt);
			}
		}
	}
	
	public virtual void Update()
	{
		UnityEngine.CharacterController charCon = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
		if (this.stationary == true)
		{
			// Standing uses a 7.2-high capsule centred at 3.7 and stationary a 4-high one at 2,
			// putting the bottom at 0.1 and 0.
			charCon.height = 4f;
			UnityEngine.Vector3 center = charCon.center;
			center.y = 2f;
			charCon.center = center;
		}
		else
		{
			charCon.height = 7.2f;
			UnityEngine.Vector3 center = charCon.center;
			center.y = 3.7f;
			charCon.center = center;
		}
		this.wherewas = this.transform.position.y;
		if (this.falling == 1)
		{
			this.lidtimer = 0;
			this.lidclosed = 1;
		}
		// Charging needs a stationary, non-falling character that has finished turning.
		if (this.stationary == true && this.falling == 0)
		{
			if (this.turning == 0 || this.turning == 180)
			{
				if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.X) && this.press_x == 0)
				{
					this.press_x = 1;
				}
				// This also runs on the frame press_x is set above, so the lid opens on the first
				// frame X is down.
				if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.X) && this.press_x == 1)
				{
					if (this.lidclosed == 1)
					{
						this.animation.Play("Open");
						this.audio.PlayOneShot(this.sfx_open);
					}
					this.charging += 0.1f;
					this.lidtimer = 60;
					this.lidclosed = 0;
				}
				if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.X) && this.press_x == 1)
				{
					this.press_x = 0;
					// On release the clone is spawned 2 units above the character and gets the
					// built-up charge and facing.
					object instance = UnityEngine.Object.Instantiate(this.mimicBomb, this.transform.position, this.transform.rotation);
					UnityEngine.Vector3 targetLoc = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
					RuntimeServices.SetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(instance, "transform"), "position", targetLoc);
					// charge and myDirection are set late-bound on the component named
					// "SmokeLauncher", so that component must expose these members under these exact
					// names.
					RuntimeServices.SetProperty(RuntimeServices.Invoke(instance, "GetComponent", new object[] {"SmokeLauncher"}), "charge", this.charging);
					if (this.myDirection == 1)
					{
						RuntimeServices.SetProperty(RuntimeServices.Invoke(instance, "GetComponent", new object[] {"SmokeLauncher"}), "myDirection", 1);
						this.audio.PlayOneShot(this.sfx_shoot);
					}
					else
					{
						RuntimeServices.SetProperty(RuntimeServices.Invoke(instance, "GetComponent", new object[] {"SmokeLauncher"}), "myDirection", 0);
						this.audio.PlayOneShot(this.sfx_shoot);
					}
					this.lidtimer = 60;
					this.charging = 0;
				}
				if (!UnityEngine.Input.GetKey(UnityEngine.KeyCode.X) && this.press_x == 0 && this.lidtimer > 0)
				{
					this.lidtimer = this.lidtimer - 1;
				}
			}
		}
		// Closing runs outside the shooting checks, so a lid opened before standing up or falling
		// still closes.
		if (this.lidtimer == 0 && this.lidclosed == 0)
		{
			this.animation.Play("Close");
			this.audio.PlayOneShot(this.sfx_close);
			this.lidclosed = 1;
		}
		// T and Y change health by one per key release, within the clamp below.
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.T))
		{
			this.health = this.health + 1;
		}
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Y))
		{
			this.health = this.health - 1;
		}
		if (this.health < 0)
		{
			this.health = 0;
		}
		if (this.health > 50)
		{
			this.health = 50;
		}
		// Falling below y -30 reloads scene 0, as F8 does.
		if (this.transform.position.y < -30)
		{
			this.ResetGame();
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.F8))
		{
			this.ResetGame();
		}
	}
}
