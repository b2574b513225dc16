/*
 * Moves a rigidbody player. Each frame, Update turns the body from the current input and latches
 * the jump button. Each physics step, FixedUpdate checks ground contact, applies ground
 * acceleration, braking and jumping or airborne strafe acceleration, then clamps speeds and folds
 * sideways speed into forward speed. GetInput merges keyboard, cross-platform, tap and split-touch
 * input on every call and writes the chosen mode back into GameState, so both Update and
 * FixedUpdate refresh that mode. FixedUpdate writes m_IsGrounded, ag and mag, and RotateView reads
 * them on the next frame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [RequireComponent(typeof (Rigidbody))]
    [RequireComponent(typeof (CapsuleCollider))]
    public class RigidbodyFirstPersonController : MonoBehaviour
    {
    #region jump_events
		/// <summary>
		/// Raised right after the jump impulse is added in FixedUpdate.
		/// </summary>
		public event System.EventHandler JumpEvent;
		/// <summary>
		/// Raised only on the step the ground check hits something after missing, and never for
		/// colliders whose name contains "slide".
		/// </summary>
		public event System.EventHandler GroundEvent;
		/// <summary>
		/// Raised on every physics step the ground check misses, not just the first one.
		/// </summary>
		public event System.EventHandler AirEvent;
		#endregion

        [Serializable]
        public class MovementSettings
        {
            public float ForwardSpeed = 8.0f;   // Speed when walking forward
            public float BackwardSpeed = 4.0f;  // Speed when walking backwards
            public float StrafeSpeed = 4.0f;    // Speed when walking sideways
            public float RunMultiplier = 2.0f;   // Speed when sprinting
			public KeyCode RunKey = KeyCode.LeftShift;
            public float JumpForce = 30f;
            public AnimationCurve SlopeCurveModifier = new AnimationCurve(new Keyframe(-90.0f, 1.0f), new Keyframe(0.0f, 1.0f), new Keyframe(90.0f, 0.0f));
            [HideInInspector] public float CurrentTargetSpeed = 8f;


          

            /// <summary>
            /// Checks run strafe, then backward, then forward, so a later match overwrites an
            /// earlier one: (1, 1) ends at ForwardSpeed. A zero input keeps the previous target.
            /// </summary>
            public void UpdateDesiredTargetSpeed(Vector2 input)
            {
				if (input == Vector2.zero) return;
				if (input.x > 0 || input.x < 0)
				{
					//strafe
					CurrentTargetSpeed = StrafeSpeed;
				}
				if (input.y < 0)
				{
					//backwards
					CurrentTargetSpeed = BackwardSpeed;
				}
				if (input.y > 0)
				{
					//forwards
					//handled last as if strafing and moving forward at the same time forwards speed should take precedence
					CurrentTargetSpeed = ForwardSpeed;
				}
            }
        }
        [Serializable]
        public class AdvancedSettings
        {
            public bool airControl;            // can the user control the direction that is being moved in the air
            [Tooltip("set it to 0.1 or more if you get stuck in wall")]
            public float shellOffset; //reduce the radius by that ratio to avoid getting stuck in wall (a value of 0.1f is nice)
            public float groundCheckDistance = 0.01f; // distance for checking if the controller is grounded ( 0.01f seems to work best for this )
            public float stickToGroundHelperDistance = 0.5f; // stops the character
            public float slowDownRate = 20f; // rate at which the controller comes to a stop when there is no input
        }

		public Text TextSpeed, TextSpeedY,TextBunny,TextBunnyDelta,TextInputX;
		public float DonmeHizi = 100f;
		public float DonmeHizKatlayici = 1.5f;
		public float BunnyArtisHizi;
		public float BunnysizYavaslamaHizi;
		private float m_bunnyCarpanDelta;
       	private bool ios = false;
        public bool DebugMode = true;
		public Camera cam;
		/// <summary>
		/// YerdeMaxHiz limits ground acceleration and is also the forward speed above which
		/// non-strafing airborne motion is slowed. BunnyMaxHiz limits strafe gain in the air and
		/// sets the speed at which turning reaches its full multiplier.
		/// </summary>
		public float YerdeMaxHiz = 8f, BunnyMaxHiz = 15f,MaxHizY = 15f;
		public float BunnyMaxHizTap = 20f;
		private float _bmax;
		/// <summary>
		/// SurfMaxHiz caps local forward speed in every mode. SurfMaxHizDikey caps vertical speed
		/// in both directions, but only in Surf mode.
		/// </summary>
		public float SurfMaxHiz = 25f, SurfMaxHizDikey = 5f;
		public float SurfSlideMaxSpeed;
		public float Don180MaxHiz = 10f;
		/// <summary>
		/// Velocity change per physics step toward or back from the ground cap. YerdeYavaslama also
		/// sets the coasting brake strength, with a floor of 0.1.
		/// </summary>
		public float YerdeHizlanma = .1f, YerdeYavaslama = .1f;
        public Rigidbody m_RigidBody;
        private CapsuleCollider m_Capsule;
        private float m_YRotation;
        private Vector3 m_GroundContactNormal;
        public bool m_PreviouslyGrounded,m_Jumping,m_IsGrounded;
		public bool m_Jump;

		public MovementSettings movementSettings = new MovementSettings();
		public MouseLook mouseLook = new MouseLook();
		public AdvancedSettings advancedSettings = new AdvancedSettings();
     	/// <summary>
     	/// Refreshed each physics step: vel is world velocity, velLocal is the same in body space,
     	/// and velXZ keeps only the local horizontal part used for speed checks and the readout.
     	/// </summary>
     	public Vector3 velXZ = Vector3.zero, velLocal = Vector3.zero,vel = Vector3.zero;  

        public Vector3 Velocity
        {
            get { return m_RigidBody.velocity; }
        }

        public bool Grounded
        {
            get { return m_IsGrounded; }
        }

        public bool Jumping
        {
            get { return m_Jumping; }
        }

        public bool Running
        {
            get
            {
 				return false;
            }
        }
		/// <summary>
		/// Degrees of turn per unit of input when nearly stopped; it is not multiplied by frame
		/// time, so the turn is per frame.
		/// </summary>
		float dururkenHizliDon = 5f;
     


		/// <summary>
		/// cam must be assigned because MouseLook is initialised from it. TextSpeed and TextSpeedY
		/// must be assigned in every mode, because FixedUpdate writes to them each step even though
		/// TextSpeedY is hidden here.
		/// </summary>
		private void Start()
        {
			iosCheck ();

			GameState.playerRigidBody = this;
            m_RigidBody = GetComponent<Rigidbody>();
            m_Capsule = GetComponent<CapsuleCollider>();
			mouseLook.Init (transform, cam.transform);
			if (!DebugMode) {
				TextBunny.enabled = false;
				TextBunnyDelta.enabled = false;
				TextInputX.enabled = false;
			}
			TextSpeedY.enabled = false;
		}

		/// <summary>
		/// Flags Apple platforms, including the macOS player, and any device whose model string
		/// contains iPad.
		/// </summary>
		void iosCheck(){
			if (Application.platform == RuntimePlatform.IPhonePlayer
				|| Application.platform == RuntimePlatform.OSXPlayer
				|| Application.platform == RuntimePlatform.tvOS
				|| SystemInfo.deviceModel.Contains("iPad"))
			{
				ios = true;
			}
		}
		bool active180 =  false;
		/// <summary>
		/// Has an event-handler shape with sender and data. It clears the flag set by don180, which
		/// is the only way the Don180MaxHiz cap stops applying.
		/// </summary>
		public void aktif180Sifirla(object gonderen,object veri){
			active180 = false;
		}
			float _lastjump = 0f;

		/// <summary>
		/// Turning happens here, per frame. m_Jump is cleared and re-read every frame, so
		/// FixedUpdate sees whether jump is held right now. Holding it makes the player hop again
		/// on every landing.
		/// </summary>
		private void Update()
        {
            RotateView();
            m_Jump = false;
			// Any one source is enough. Tap mode outside Surf counts as a constant press, so the
			// player jumps continuously.
			if (CrossPlatformInputManager.GetButton("Jump")
			|| Input.GetButton("Jump")
			|| SplitTouchControl.i.jump
			|| Input.GetKey(KeyCode.Joystick1Button0)
			|| (GameState.TapMode && GameState.OyunMode != OyunMode.Surf)
			)

			  {
				m_Jump = true;
            }
			if(Input.GetKeyDown (KeyCode.LeftControl) || Input.GetKeyDown (KeyCode.Joystick1Button2)){
				Don180 ();
			}
        }
        /// <summary>
        /// m_bunnyCarpan keeps the last strafe force factor, which is |input.x| times
        /// BunnyArtisHizi.
        /// </summary>
        public float m_bunnyCarpan,m_bunnyYokCarpan;
		/// <summary>
		/// ag is the angle in degrees between forward input and local horizontal velocity. mag is
		/// the horizontal speed from the last grounded step. RotateView reads both.
		/// </summary>
		public float ag,ag2,ag3,mag;

        /// <summary>
        /// Velocity is sampled and GroundCheck runs before input is read, so every branch below
        /// uses this step's contact state.
        /// </summary>
        private void FixedUpdate()
        {
            velLocal = transform.InverseTransformDirection(m_RigidBody.velocity);
			vel = m_RigidBody.velocity;
			GroundCheck();
			Vector2 input = GetInput();
			if(DebugMode)
				TextInputX.text = input.x.ToString("0.000 inputX");
            // control and velocity handling is different when grounded and airborne:
			velXZ.x = velLocal.x;
			velXZ.z = velLocal.z;
			TextSpeed.text = (velXZ.magnitude*51).ToString("0.");
			TextSpeedY.text = m_RigidBody.velocity.y.ToString ("0.00");
			Vector3 forwardDuz = input.y * Vector3.forward;
			// This equals 180 only when motion lies along local z opposite to the input, e.g.
			// pressing back while moving straight ahead.
			ag = Vector3.Angle(forwardDuz, velXZ);
			if (m_IsGrounded == true) {
				// Reversing input against straight-line motion stops the body at once instead of
				// braking.
				if (ag == 180) {
					m_RigidBody.velocity = Vector3.zero;
				}
				//YerdeGiderken.
				//Git.
				if (velXZ.magnitude < YerdeMaxHiz * .99) {
					m_RigidBody.AddRelativeForce (Vector3.forward * YerdeHizlanma * input.y, ForceMode.VelocityChange);
				} else {
					m_RigidBody.AddRelativeForce (-Vector3.forward * YerdeYavaslama * input.y, ForceMode.VelocityChange);
				}
				mag = velXZ.magnitude;
				//Audio on off
				if (velXZ.magnitude > 0.1f) {
					PlayerAudioControl.i.SesiAc ();
				} else {
					PlayerAudioControl.i.SesiKis ();
				}

				//YavaslamayiBelirle.
				if (Math.Abs (input.y) < .1f && velXZ.magnitude > 0.1f) {
					int zEksi = -1;
					if (velLocal.z < 0) {
						zEksi *= -1;
					}
					float yerdeYavaslama2 = YerdeYavaslama;
					if (yerdeYavaslama2 < .1f)
						yerdeYavaslama2 = .1f;
					m_RigidBody.AddRelativeForce (zEksi * Vector3.forward * yerdeYavaslama2 * 8, ForceMode.VelocityChange);
				}
				//YavaslamayiBelirle.

				if (Math.Abs (input.y) < .1f && velXZ.magnitude <= 2) {
					m_RigidBody.velocity = Vector3.zero;
				}
			}
			//YerdeGiderken.
            if (m_IsGrounded)
            {
                if (m_Jump)
                {
                    // The jump only fires while not already rising faster than 0.1, so impulses do
                    // not stack while leaving the ground. Vertical speed is zeroed first, so every
                    // jump gets the same lift, scaled by GameState.JumpForceCarpan.
                    if(m_RigidBody.velocity.y <=.1f) {
						if (m_RigidBody.isKinematic == false) {
							m_RigidBody.velocity = new Vector3 (m_RigidBody.velocity.x, 0f, m_RigidBody.velocity.z);
							m_RigidBody.AddForce (new Vector3 (0f, movementSettings.JumpForce * GameState.JumpForceCarpan, 0f), ForceMode.Impulse);
							_lastjump = Time.time;
							m_Jumping = true;
							if (JumpEvent != null) {
								JumpEvent (this, EventArgs.Empty);
							}
						}
                    }

                }
				if (Math.Abs (input.y) < .1f && velXZ.magnitude <= 2) {
					m_RigidBody.velocity = Vector3.zero;
				}

                // Sleep halts simulation of the body until something wakes it. A jump in progress
                // blocks it.
                if (!m_Jumping && Mathf.Abs(input.x) < .1f && Mathf.Abs(input.y) < .1f && m_RigidBody.velocity.magnitude < 1.5f)
                {
					m_RigidBody.Sleep();
                }

            }
            else
            {
				//HavadaGiderken
				//mouse input vs klavye input
				float inputy_yedek = input.y;
				if(Math.Abs(inputy_yedek)<.1f){
					inputy_yedek = 1f;
				}
				//YerdeHizlanma
				if (velXZ.magnitude < YerdeMaxHiz * .99 && Math.Abs(input.y) > .1f) {
					m_RigidBody.AddRelativeForce (Vector3.forward * YerdeHizlanma * inputy_yedek, ForceMode.VelocityChange);
				}
				//YerdeHizlanma

				if (Mathf.Abs(input.x) > .25f)
				{
					 _bmax = GameState.TapMode == false ? BunnyMaxHiz : BunnyMaxHizTap;
						if (velXZ.magnitude < _bmax)
						{
						m_bunnyCarpan = Mathf.Abs(input.x) * BunnyArtisHizi;
						m_RigidBody.AddRelativeForce(Vector3.forward * m_bunnyCarpan * inputy_yedek, ForceMode.Force);
					}
				}
				else if(GameState.OyunMode != OyunMode.Surf && velLocal.z > YerdeMaxHiz)
				{
					m_RigidBody.AddRelativeForce(-Vector3.forward * BunnysizYavaslamaHizi*inputy_yedek, ForceMode.Force);
				}
			
				//HavadaGiderken
                if (m_PreviouslyGrounded && !m_Jumping)
                {
                    StickToGroundHelper();
                }
            }

			// Caps are applied in body space, and velocity is written back only when one was hit.
			// Later caps can lower what earlier ones set: during a half turn, forward speed ends
			// at the lower of SurfMaxHiz and Don180MaxHiz.
			Vector3 localVel = transform.InverseTransformDirection (m_RigidBody.velocity);
			bool maxsizdegis = false;
			if (localVel.z > SurfMaxHiz) {
				localVel.z = SurfMaxHiz;
				maxsizdegis = true;
			}
			if (localVel.y > SurfMaxHizDikey && GameState.OyunMode == OyunMode.Surf) {
				localVel.y = SurfMaxHizDikey;
				maxsizdegis = true;
			}
			if (localVel.y < -1f*SurfMaxHizDikey && GameState.OyunMode == OyunMode.Surf) {
				localVel.y = -1f*SurfMaxHizDikey;
				maxsizdegis = true;
			}
			if (active180 == true && localVel.z > Don180MaxHiz) {
				localVel.z = Don180MaxHiz;
				maxsizdegis = true;
			}
			if (GameState.SurfSliding == true && localVel.z > SurfSlideMaxSpeed) {
				localVel.z = SurfSlideMaxSpeed;
				maxsizdegis = true;
			}
			if (maxsizdegis)
				m_RigidBody.velocity = transform.TransformDirection (localVel);
			// Every step, sideways speed is added to forward speed and then removed, so local (3,
			// y, 5) becomes (0, y, 8). This runs after the caps, so the result can exceed them.
			localVel = transform.InverseTransformDirection (m_RigidBody.velocity);
			localVel.z = localVel.z + Mathf.Abs(localVel.x);
			localVel.x = 0f;
			m_RigidBody.velocity = transform.TransformDirection (localVel);
        }

		/// <summary>
		/// Starts the coroutine by name. Calling again while one is running starts a second turn
		/// that overlaps the first.
		/// </summary>
		public void Don180(){
			StartCoroutine ("don180");
		}

		/// <summary>
		/// Turns 360 degrees per second in per-frame slices until the total reaches 180; the last
		/// slice can overshoot. At 60 fps each slice is 6 degrees, so the turn takes 30 frames.
		/// active180 stays true afterwards until aktif180Sifirla clears it.
		/// </summary>
		IEnumerator don180(){
			active180 = true;
			int donmeHizi = 180;
			float donmeToplam = 0f;
			while (true) {
				float don = donmeHizi*Time.deltaTime*2f;
				transform.Rotate(Vector3.up,don);
				donmeToplam += don;
				if (donmeToplam >= 180)
					break;
				yield return null;
			}
		}

       

        /// <summary>
        /// The angle is never negative. With the default curve, flat ground gives 1 and a 45 degree
        /// slope gives 0.5.
        /// </summary>
        private float SlopeMultiplier()
        {
            float angle = Vector3.Angle(m_GroundContactNormal, Vector3.up);
            return movementSettings.SlopeCurveModifier.Evaluate(angle);
        }


        /// <summary>
        /// Casts the shrunken sphere down to stickToGroundHelperDistance past the capsule bottom.
        /// On a surface flatter than 85 degrees it removes the velocity part along the normal,
        /// keeping motion along the slope.
        /// </summary>
        private void StickToGroundHelper()
        {
            RaycastHit hitInfo;
            if (Physics.SphereCast(transform.position, m_Capsule.radius * (1.0f - advancedSettings.shellOffset), Vector3.down, out hitInfo,
                                   ((m_Capsule.height/2f) - m_Capsule.radius) +
                                   advancedSettings.stickToGroundHelperDistance, ~0, QueryTriggerInteraction.Ignore))
            {
                if (Mathf.Abs(Vector3.Angle(hitInfo.normal, Vector3.up)) < 85f)
                    m_RigidBody.velocity = Vector3.ProjectOnPlane(m_RigidBody.velocity, hitInfo.normal);
            }
        }

		public float uinput_x, uinput_y,tap_x,dynamic_x;
		public float input_forward,input_y,input_x;
		/// <summary>
		/// Each nonzero source overrides the one before it, in order: keyboard axes, cross-platform
		/// axis, input axis, tap, then split-touch drag, which also replaces vertical input. Every
		/// override sets GameState.TapMode, so the mode follows the last source used.
		/// </summary>
		private Vector2 GetInput()
        {
			uinput_x = Input.GetAxis ("Horizontal");
			uinput_y = Input.GetAxis ("Vertical");

			float cpx = CrossPlatformInputManager.GetAxis ("Horizontal");//android keyboard
			float ux = Input.GetAxis ("Horizontal");

			tap_x = ButonManager.GetTapX ();//bu sadece tap mode icin islem yaptiriyor

			// The split-touch delta is amplified, x by 10 and y by 5, then clamped to -1..1. For
			// example, dtInch.y 0.03 gives 0.15 here and a full 1 after the second scaling below.
			dynamic_x = SplitTouchControl.i.dtInch.x*10f;//split touch
			float dynamic_yy = SplitTouchControl.i.dtInch.y;//split touch
			dynamic_yy *= 5f;

			dynamic_x = Mathf.Clamp (dynamic_x, -1f, 1f);
			dynamic_yy = Mathf.Clamp (dynamic_yy, -1f, 1f);

			// ControlTypesManager first receives the touch values, then gets overwritten below
			// with the final choice.
			if (ControlTypesManager.i != null) {
				ControlTypesManager.i.split_inputx = dynamic_x;
				ControlTypesManager.i.split_inputy = dynamic_yy;
			}
			dynamic_yy = Mathf.Clamp (dynamic_yy * 10f, -1f, 1f);

			input_y = uinput_y;
			input_x = uinput_x;


			if (cpx != 0) {//android keyboard
				input_x = cpx;
				GameState.TapMode = false;
			}
			if (ux != 0) {
				input_x = ux;
				GameState.TapMode = false;
			}
			if(tap_x != 0){
				input_x = tap_x;
				GameState.TapMode = true;
			}
			if (dynamic_x != 0 || dynamic_yy != 0) {//mouse drag
				input_x = dynamic_x;
				input_y = dynamic_yy;
				GameState.TapMode = false;
			}
			if (ControlTypesManager.i != null) {
				ControlTypesManager.i.split_inputx = input_x;
				ControlTypesManager.i.split_inputy = input_y;
			}
			input_forward = input_y;
			// Outside the standard control type, vertical input is always 1, so the player moves
			// forward constantly and only steers.
			if (GameState.ControlTypeCache == ControlTypes.Standart) {
				input_forward = input_y;
			} else {
				input_forward = 1;
			}
			return new Vector2
				{
					x = input_x, y = input_forward
				};
        }

        /// <summary>
        /// Does nothing while time scale is zero. Otherwise it turns the body from horizontal
        /// input, and when grounded or with air control it rotates velocity by the same yaw.
        /// </summary>
        private void RotateView()
        {
			//avoid the mouse looking around when the game is paused
			if (Mathf.Abs (Time.timeScale) < float.Epsilon)
				return;
			float oldYRotation = transform.eulerAngles.y;
			Vector2 input = GetInput();
			// The turn multiplier grows with speed from 0.8 toward DonmeHizKatlayici, which it
			// reaches at BunnyMaxHiz. Speed 7.5 with the defaults 15 and 1.5 gives 1.15. Lerp
			// clamps at higher speeds.
			float carpan = Mathf.Lerp (.8f, DonmeHizKatlayici, Velocity.magnitude / BunnyMaxHiz);//oyuncu hizlaninca kayciligi artirma

			if (GameState.Options != null) {
				float xaxis = input.x;
				// While backing up and actually moving backward, steering is mirrored.
				if (input.y < 0f) { //gerine giderken x eksenlerinin terslenmesi
					if (ag < 90)
						xaxis *= -1;
				}

				float donx = xaxis * Time.deltaTime * DonmeHizi * carpan * GameState.Options.Sensivity;

				// When nearly stopped, turning uses the raw input or the touch delta times
				// dururkenHizliDon, ignoring speed, sensitivity and frame time. mag only updates
				// on the ground, so in the air it holds the last grounded speed.
				if (mag < .2f) {
					float ux = input.x;
					if (Math.Abs(SplitTouchControl.i.dtInch.x) >= 0.0001) {
						ux = SplitTouchControl.i.dtInch.x;
					}
					donx = ux * dururkenHizliDon;
				}

				transform.Rotate (Vector3.up, donx);
			} else {
				Debug.LogError ("GameState.Options null");
			}


            if (m_IsGrounded || advancedSettings.airControl)
            {
                // Rotate the rigidbody velocity to match the new direction that the character is looking

                Quaternion velRotation = Quaternion.AngleAxis(transform.eulerAngles.y - oldYRotation, Vector3.up);
                m_RigidBody.velocity = velRotation * m_RigidBody.velocity;
            }
        }

        /// sphere cast down just beyond the bottom of the capsule to see if the capsule is colliding round the bottom
        private void GroundCheck()
        {
            // The previous state is saved before the cast so that transitions into and out of
            // contact can be detected.
            m_PreviouslyGrounded = m_IsGrounded;
            RaycastHit hitInfo;
            // The sphere is shrunk by shellOffset and reaches groundCheckDistance below the
            // capsule bottom. It tests all layers and ignores triggers.
            if (Physics.SphereCast(transform.position, m_Capsule.radius * (1.0f - advancedSettings.shellOffset), Vector3.down, out hitInfo,
                                   ((m_Capsule.height/2f) - m_Capsule.radius) + advancedSettings.groundCheckDistance, ~0, QueryTriggerInteraction.Ignore))
            {
				m_IsGrounded = true;
                m_GroundContactNormal = hitInfo.normal;
				string objectName = hitInfo.collider.gameObject.name;
				if (!objectName.Contains("slide") && m_PreviouslyGrounded == false && GroundEvent != null)
				{
					GroundEvent(this, EventArgs.Empty);
				}

            }
            else
            {
                m_IsGrounded = false;
                m_GroundContactNormal = Vector3.up;

				if (AirEvent != null)
				{
					AirEvent(this, EventArgs.Empty);
				}
            }
            // Landing ends the jump, which allows sleep and the edge helper again.
            if (!m_PreviouslyGrounded && m_IsGrounded && m_Jumping)
            {
                m_Jumping = false;
            }
   
        }


    }
}
