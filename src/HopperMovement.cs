/*
 * Moves an animated character down a hill profile, through a flight phase and back onto the
 * ground, driven by a string state machine (BOMMEN, PRE_INRUN, INRUN, AIRBORNE, AIRBORNE_LANDING,
 * LANDED, FALL). Update reads player input and triggers transitions, while FixedUpdate advances
 * stateTime by a fixed amount. FixedUpdate also moves the body either along the curve from the
 * VikersundBakkekurve instance (UpdatePositionAlongCurve, using x and groundVelocityX) or freely
 * (UpdatePositionInAir, using speed and rotationZ). At ground contact the body's angle against the
 * slope picks Land or Fall, and ToGround scores the jump and sends it to JumperInterfaceInterface.
 * CameraPosition, CameraLookatTarget and FOV derive a camera from the same state, and Reset
 * returns everything to BOMMEN and redresses the character.
 */
using UnityEngine;


public class HopperMovement : MonoBehaviour {

	public Transform hopperen;
	public Transform skygge;
	public Transform hopperMedSki;
	public Transform CameraTarget;
	public GameObject animertHopper;
	public GameObject maske;
	public Camera MainCam;
	public ParticleEmitter sprut;
	public ParticleEmitter tuppsprut;
	public AudioSource OvarennSound;
	public AudioSource SatsSound;
	public AudioSource AirSound;
	public AudioSource UnnarennSound;
	public AudioSource FallSound;
	public AudioSource WindSound;
	public AudioSource CrowdSound;
	public AudioSource DingDongSound;
	
	public Renderer RendererTilMaske;
	public Renderer RendererTilDressen;
	public Renderer RendererTilBriller;
	public Renderer RendererTilHjelm;
	public Renderer RendererTilHode;
	public Renderer RendererTilHanske;
	
	public Texture2D BodyTex0;
	public Texture2D BodyTex1;
	public Texture2D BodyTex2;
	public Texture2D BodyTex3;
	public Texture2D BodyTex4;
	public Texture2D BodyTex5;
	public Texture2D BodyTex6;
	public Texture2D BodyTex7;
	public Texture2D BodyTex8;
	public Texture2D BodyTex9;
	public Texture2D BodyTex10;
	public Texture2D BodyTex11;
	public Texture2D BodyTex12;
	public Texture2D BodyTex13;
	public Texture2D BodyTex14;
	public Texture2D BodyTex15;
	public Texture2D BodyTex16;
	public Texture2D BodyTex17;
	public Texture2D BodyTex18;
	
	public Texture2D MaskTexRed;
	public Texture2D MaskTexBlack;
	
	public Texture2D BrilleTexLys1;
	public Texture2D BrilleTexLys2;
	public Texture2D BrilleTexMork1;
	public Texture2D BrilleTexMork2;
	public Texture2D BrilleTexUkr;
	
	public Texture2D HanskeTexLys;
	public Texture2D HanskeTexMork;
	public Texture2D HanskeTexSvart;
	public Texture2D HanskeTexRaud;
	public Texture2D HanskeTexGul;
	
	public Texture2D HjelmTex0;
	public Texture2D HjelmTex1;
	public Texture2D HjelmTex2;
	public Texture2D HjelmTex3;
	public Texture2D HjelmTex4;
	public Texture2D HjelmTex5;
	public Texture2D HjelmTex6;
	public Texture2D HjelmTex7;
	public Texture2D HjelmTex8;
	public Texture2D HjelmTex9;
	public Texture2D HjelmTex10;
	public Texture2D HjelmTex11;
	public Texture2D HjelmTex12;
	public Texture2D HjelmTex13;
	public Texture2D HjelmTex14;
	public Texture2D HjelmTex15;
	public Texture2D HjelmTex16;
	public Texture2D HjelmTex17;
	public Texture2D HjelmTex18;
	
	public Texture2D HodeTex0;
	public Texture2D HodeTex1;
	public Texture2D HodeTex3;
	public Texture2D HodeTex4;
	public Texture2D HodeTex7;
	public Texture2D HodeTex9;
	public Texture2D HodeTex13;
	public Texture2D HodeTex14;
	public Texture2D HodeTex15;
	public Texture2D HodeTex16;
	public Texture2D HodeTex18;
	
	/// <summary>
	/// Filled in Start from the nineteen separate inspector fields so that dressup can index them
	/// by country number; slot n holds the field with suffix n.
	/// </summary>
	private Texture2D[] BodyTex;
	private Texture2D[] HjelmTex;
	
	private VikersundBakkekurve vb;
	private float startX = 2.6f;
	private float x;
	private float groundVelocity;
	private float groundVelocityX;
	/// <summary>
	/// Scales the slope-driven speed gain in UpdatePositionAlongCurve. Reset sets it to gvc, and it
	/// is set to 0 there whenever the square-root argument would be negative, so slope gain stays
	/// off until the next Reset.
	/// </summary>
	private float groundVelocityConstant;
	/// <summary>
	/// Per-step vertical acceleration in flight, copied into acceleration by ToAir and added in
	/// every UpdatePositionInAir call.
	/// </summary>
	private float accY = -0.012f;
	private float gvc = 0.00007f;
	/// <summary>
	/// Subtracted from groundVelocity once per fixed step when groundVelocityX exceeds 3. While
	/// falling it is multiplied by 100 before wU and by 10000 after.
	/// </summary>
	private float friksjon = 0.025f;
	private float jumpLength;
	private float recordLength;
	private bool satset;
	private bool satsFerdig;
	/// <summary>
	/// Summed during flight: the absolute speed-direction deviation per step in AIRBORNE, or 10 per
	/// step in AIRBORNE_LANDING. ToGround divides it by jumpLength and uses the result to grade
	/// flukttid.
	/// </summary>
	private float luftrot;
	/// <summary>
	/// Set at touchdown from the landing angle deviation (0 up to 2.5) and subtracted from flukttid
	/// in ToGround.
	/// </summary>
	private float nedslagskvalitet;
	private float luftmotstandskonstant = 0.021f;
	private bool panikk_fram;
	private bool panikk_bak;
	
	
	//Beregning av posisjon og rotasjon
	private float rotationZ, inputRotationZ;
	private Quaternion rotationDestination;
	
	
	
	
	
	//Kameravinkel
	private float fallrotasjonY;
	private Vector3 campos;
	
	//Tilstander og bevegelsesdata
	private string state;
	/// <summary>
	/// Grows by 0.0333 each FixedUpdate and is zeroed by SetState, so it measures time spent in the
	/// current state. Landing timing, the fall hop and the flight wobble all read it.
	/// </summary>
	private float stateTime;
	
	
	private Vector3 speed;
	private Vector3 acceleration;
	
	
	
	
	
	/// <summary>
	/// bomcampos (0..5) and slettecampos (0..2) are rerolled by Reset and select preset views in
	/// CameraPosition and FOV.
	/// </summary>
	private int bomcampos;
	private int slettecampos;
	/// <summary>
	/// Set once the body is moved off screen near the end of the outrun. It stops further curve
	/// updates in LANDED and FALL and switches the camera to the fixed slettecampos views until
	/// Reset clears it.
	/// </summary>
	private bool sletteshow;
	
	
	
	
	
	
	/// <summary>
	/// The texture arrays must be built before Reset runs, because Reset ends in dressup, which
	/// indexes them.
	/// </summary>
	void Start () {
		vb = new VikersundBakkekurve();
		
		
		BodyTex = new Texture2D[19];
		
		BodyTex[0] = BodyTex0;
		BodyTex[1] = BodyTex1;
		BodyTex[2] = BodyTex2;
		BodyTex[3] = BodyTex3;
		BodyTex[4] = BodyTex4;
		BodyTex[5] = BodyTex5;
		BodyTex[6] = BodyTex6;
		BodyTex[7] = BodyTex7;
		BodyTex[8] = BodyTex8;
		BodyTex[9] = BodyTex9;
		BodyTex[10] = BodyTex10;
		BodyTex[11] = BodyTex11;
		BodyTex[12] = BodyTex12;
		BodyTex[13] = BodyTex13;
		BodyTex[14] = BodyTex14;
		BodyTex[15] = BodyTex15;
		BodyTex[16] = BodyTex16;
		BodyTex[17] = BodyTex17;
		BodyTex[18] = BodyTex18;
		
		HjelmTex = new Texture2D[19];
		
		HjelmTex[0] = HjelmTex0;
		HjelmTex[1] = HjelmTex1;
		HjelmTex[2] = HjelmTex2;
		HjelmTex[3] = HjelmTex3;
		HjelmTex[4] = HjelmTex4;
		HjelmTex[5] = HjelmTex5;
		HjelmTex[6] = HjelmTex6;
		HjelmTex[7] = HjelmTex7;
		HjelmTex[8] = HjelmTex8;
		HjelmTex[9] = HjelmTex9;
		HjelmTex[10] = HjelmTex10;
		HjelmTex[11] = HjelmTex11;
		HjelmTex[12] = HjelmTex12;
		HjelmTex[13] = HjelmTex13;
		HjelmTex[14] = HjelmTex14;
		HjelmTex[15] = HjelmTex15;
		HjelmTex[16] = HjelmTex16;
		HjelmTex[17] = HjelmTex17;
		HjelmTex[18] = HjelmTex18;
	    
		Reset();
	}
	
	/// <summary>
	/// Every state change goes through here so that stateTime always restarts from zero in the new
	/// state.
	/// </summary>
	void SetState(string newState) {
		state = newState;
		stateTime = 0;
	}
	
	
	
	/// <summary>
	/// Advances x along the curve by groundVelocityX each fixed step and places the transform on
	/// the curve at x. It gains speed from the height change over the last step and loses speed to
	/// friction, more while falling. It also eases the rotation toward the slope angle.
	/// </summary>
	void UpdatePositionAlongCurve(){
		float sprang = 0;
		
		//Hopperen har ikke landet enda
		if (transform.position.x < vb.wEnd - 5){
			//Hopperen skyves ut av bildet når han nærmer seg enden av utløpet
			if (transform.position.x > vb.wEnd - 45){
				
	
				// Teleports the body out of view instead of moving it further. FixedUpdate then
				// skips this method because sletteshow is set, so the body stays parked there.
				sletteshow = true;
				transform.position = new Vector3(-10, -1, 0);
				if (JumperInterfaceInterface.SoundIsOn()){
					FallSound.Stop();
					UnnarennSound.Stop();
				}
				return;
			}
			
			
			//Konstant akselerasjon i utløpet
			float yendring = vb.YFromX(x - groundVelocityX) - vb.YFromX(x);
			// yendring compares the curve one step back with the curve here. The guard keeps the
			// square root below from receiving a negative argument.
			if (-groundVelocityConstant * yendring<0){//Sjekker at vi ikke prøver å ta kvadrat-rota av et negativt tall
				groundVelocityConstant = 0;
			}
			
			// Example: with the constant at 0.00007 and yendring at -4, the product is 0.00028 and
			// the speed grows by about 0.0167 this step.
			groundVelocity += Mathf.Sqrt(-groundVelocityConstant * (yendring));
			
			//Utløpsakselerasjonen gradvis mindre godt etter at vi har passert landingsområdet
			if (x > vb.wU){
				// Past wU, speed falls by 0.011 per step until it is below 0.09. From then on both
				// spray emitters are switched off each step.
				if (groundVelocity > 0.09f){
					groundVelocity -= 0.011f;
				}else{
					sprut.emit = false;
					tuppsprut.emit = false;
				}
			}
			
			
			//Utrekning av horisontal fart
			groundVelocityX = groundVelocity * Mathf.Cos(rotationDestination.z);


			
			//Et naturlig farkt-loop låser du opp når fornuftig max-fart er nådd
			if (groundVelocityX > 3){
				
				//Vind
				groundVelocity += 0.00002f*WindMaker.Wind();
			
				//Ekstra høy friksjon når du faller
				if (state == "FALL"){
				
					// While falling, the horizontal step is cut to 20% before wU and to 40% after.
					// Only this step's x advance is cut, because groundVelocityX is recomputed
					// from groundVelocity on the next call.
					if (transform.position.x < vb.wU){
						groundVelocity -= friksjon * 100;
						groundVelocityX *= 0.2f;
					}else{
						groundVelocity -= friksjon * 10000;
						groundVelocityX *= 0.4f;
					}
				}else{
					if (transform.position.x > vb.wU){
						groundVelocityX *= 0.4f;
					}
					
					groundVelocity -= friksjon;
				}
			}



			//Du hopper litt når farten mot horisontalen er stor nok
			
			x += groundVelocityX;
			
			// Lifts the body 0.05 above the curve once x passes 20.
			if (x > 20){
				sprang = 0.05f;
			}
			
			// A single hop during the first second of a fall. stateTime 0.5 (about 15 steps in)
			// gives the peak, 2.5 * sin(0.5π) = 2.5 extra height, and the hop returns to zero at
			// stateTime 1.
			if (state == "FALL" && stateTime < 1){//Låg hopp når du faller
				sprang += 2.5f * Mathf.Sin(stateTime * Mathf.PI);
			}
			
			
			
			// World y is the negated YFromX value, the same convention used by Reset, PassiveJump
			// and the shadow.
			Vector3 nyPosition = new Vector3(x, -vb.YFromX(x) + sprang, 0);
			transform.position = nyPosition;
			
			
			
			//Rotasjon etter skråningen
			rotationDestination = Quaternion.AngleAxis(vb.AngleForSkisDegrees(x), new Vector3(0, 0, 1));
			
			
			// Moves each quaternion component a quarter of the way toward the slope rotation per
			// step, so the body turns gradually instead of snapping.
			Quaternion nyStilling = new Quaternion(
				transform.rotation.x + (rotationDestination.x - transform.rotation.x)/4,
				transform.rotation.y + (rotationDestination.y - transform.rotation.y)/4,
				transform.rotation.z + (rotationDestination.z - transform.rotation.z)/4,
				transform.rotation.w + (rotationDestination.w - transform.rotation.w)/4);
			
			transform.rotation = nyStilling;
			// hopperen takes the rotation before the fall yaw below is applied, so that yaw turns
			// only this transform.
			hopperen.rotation = transform.rotation;
			
			
			if (state == "FALL"){
				// While falling, yaws the body by 15 * sin(stateTime / 5) degrees around the
				// vertical axis.
				transform.Rotate(new Vector3(0, 1, 0), 15*Mathf.Sin(stateTime / 5));
			}

		}
	}
	
	/// <summary>
	/// Point the camera should face. The branches are checked in this order, so INRUN and BOMMEN
	/// take priority over sletteshow.
	/// </summary>
	public Vector3 CameraLookatTarget(){
		if (state == "INRUN"){
			return new Vector3(CameraTarget.position.x + groundVelocityX, CameraTarget.position.y, CameraTarget.position.z);
		}else if (state == "BOMMEN"){
			return new Vector3(transform.position.x, transform.position.y + 1, CameraTarget.position.z);
		}else if (sletteshow){

			return new Vector3 (0, 0, 0);
		}else{
			// Leads the body by one step of flight speed, but never aims past wEnd - 45, where the
			// body is removed from view.
			return new Vector3(Mathf.Min(CameraTarget.position.x + speed.x, vb.wEnd - 45), CameraTarget.position.y + speed.y, CameraTarget.position.z);
		}
	}
	
	/// <summary>
	/// On the start view, and during INRUN while x is below 20, the lens matches the bomcampos
	/// preset chosen in CameraPosition. Otherwise it is 60, except the slettecampos 2 view.
	/// </summary>
	public float FOV(){
		if (state == "BOMMEN" || (state == "INRUN" && transform.position.x < 20f)){
			if (bomcampos == 0){
				return 15.16f;
			}else if (bomcampos == 1){
				return 60;
			}else if (bomcampos == 2){
				return 75.52f;
			}else if (bomcampos == 3){
				return 75;
			}else if (bomcampos == 4){
				return 11.34f;
			}else if (bomcampos == 5){
				return 94.8f;
			}else{
				return 60;
			}
		}else if(sletteshow && slettecampos == 2){

			return 46.75f;
		} else{
			return 60;
		}
	}
	
	/// <summary>
	/// Besides returning the position, this method fades CrowdSound and may start the inrun_loop
	/// clip. The fade rate therefore depends on how often it is called.
	/// </summary>
	public Vector3 CameraPosition (){
		float campos_x = 0;
		float campos_y = 0;
		float campos_z = 0;
	
		
			
		if (state == "BOMMEN"){
		
			if (JumperInterfaceInterface.SoundIsOn()){
				if (CrowdSound.volume > 0){
					CrowdSound.volume -= 0.005f;
				}
			}
			
			// Each preset is a fixed point with a slow sine drift (period 10π seconds of real
			// time). Preset 5 has no drift.
			if (bomcampos == 0){
				campos_x = 9.46f;
				campos_y = -5.03f;
				campos_z = -0.08f;
				campos_z += -0.6f + 0.4f * Mathf.Sin((Time.realtimeSinceStartup)/5);
			}else if (bomcampos == 1){
				campos_x = 3.75f;
				campos_y = -1.23f;
				campos_z = 0.12f;
				campos_z += 0.5f * Mathf.Sin((Time.realtimeSinceStartup)/5);
			}else if (bomcampos == 2){
				campos_x = 3.34f;
				campos_y = -1.32f;
				campos_z = -1.23f;
				campos_x += 0.5f * Mathf.Sin((Time.realtimeSinceStartup)/5);
				campos_z += 0.5f * Mathf.Sin((Time.realtimeSinceStartup)/5);
			}else if (bomcampos == 3){
				campos_x = 2.2f;
				campos_y = -0.3f;
				campos_z = 0;
				campos_z += 0.05f * Mathf.Sin((Time.realtimeSinceStartup)/5);
			}else if (bomcampos == 4){
				campos_x = 6.11f;
				campos_y = -1.72f;
				campos_z = 0.4f;
				campos_z += -2f + 0.4f * Mathf.Sin((Time.realtimeSinceStartup)/5);
				campos_x += 0.8f * Mathf.Sin((Time.realtimeSinceStartup)/5);
			}else if (bomcampos == 5){
				campos_x = 2.22f;
				campos_y = -0.16f;
				campos_z = 0;
			}
		}else if (sletteshow){

			// Fades the crowd by 0.05 per call but stops once the volume is below 0.2.
			if (JumperInterfaceInterface.SoundIsOn()){
				if (CrowdSound.volume >= 0.2){
					CrowdSound.volume -= 0.05f;
				}
			}
			
			if (slettecampos == 0){
				campos_x = 400f;
				campos_y = -160f;
				campos_z = 35 * Mathf.Sin((Time.realtimeSinceStartup)/6);
			}else if (slettecampos == 1){
				campos_x = 446.67f;
				campos_y = -183.35f + 10*Mathf.Sin((Time.realtimeSinceStartup)/6);
				campos_z = -9.89f;
			}else if (slettecampos == 2){
				campos_x = 478.17f;
				campos_y = -193.43f;
				campos_z = -2.04f + 10*Mathf.Sin((Time.realtimeSinceStartup)/6);
			}
		}else if (state == "LANDED"){
			campos_x = transform.position.x + 6f;
			campos_y = transform.position.y + 1f;
			campos_z = transform.position.z - 4f;
		}else if(state == "FALL"){
			campos_y = transform.position.y + 2f;
			campos_x = transform.position.x + 12f;
			campos_z = transform.position.z - 8f;
		}else if(state == "AIRBORNE" || state == "AIRBORNE_LANDING"){
			// Example: at height 36 above the curve, z is min(z - 15, z - 12) = z - 15. For any
			// non-negative height the Max picks y + 2, because y - h/16 - 4 is always lower.
			float hoyde = vb.HeightAboveCurve(transform.position.x, transform.position.y);
			campos_x = transform.position.x + 3f;
			campos_z = Mathf.Min(transform.position.z - 3f - hoyde/3, transform.position.z - 12);
			campos_y = Mathf.Max(transform.position.y - hoyde/16 - 4, transform.position.y + 2);
		}else{
			campos_z = transform.position.z - Mathf.Min(3f + (campos_x - 12f)/12f, 20f);
			if (state == "INRUN"){
				campos_x = transform.position.x + 1.5f;
				// At the top of the inrun (camera x below 20) the camera sits behind the body.
				// Further down it moves ahead, and its distance grows with x: body x 30 gives
				// camera x 33 and z offset min(3 + 21/12, 20) = 4.75.
				campos_y = transform.position.y + 1f + transform.position.x / 50;
				if (campos_x < 20f){
					campos_z = transform.position.z - 1f;
					campos_x = transform.position.x - 1.5f;
					campos_y = transform.position.y + 2;
				}else{
					// The first call past that point starts the looping clip and hides the small
					// banner. Later calls see the clip playing and skip this.
					if (!animertHopper.animation.IsPlaying("inrun_loop")){
						animertHopper.animation.Play("inrun_loop");
						JumperInterfaceInterface.showSmallSuper = false;
					}
					campos_x = transform.position.x + 3f;
					campos_y = transform.position.y + 2;
					campos_z = transform.position.z - Mathf.Min(3f + (campos_x - 12f)/12f, 20f);
				}
			}else{
				campos_x = transform.position.x + 3f;
				campos_y = transform.position.y + 2;
				campos_z = transform.position.z - Mathf.Min(4f + (campos_x - 12f)/12f, 20f);
			}
		}
		
		// Adds a slow ±1 sway in z to every view except the start views, which have their own
		// drift.
		if (state != "BOMMEN"){
			campos_z += Mathf.Sin((Time.realtimeSinceStartup)/5);
		}
		campos = new Vector3(campos_x, campos_y, campos_z);
		
		return campos;
	}
	
	/// <summary>
	/// Sets the flight pose only after a take-off. The panic clips take priority and are started
	/// only if they are not already playing.
	/// </summary>
	void luftanim(){
		if (satset){
			if (panikk_fram){
				if (!animertHopper.animation.IsPlaying("panikk_fram")){
					animertHopper.animation.Play("panikk_fram");
				}
			} else if (panikk_bak){
				if (!animertHopper.animation.IsPlaying("panikk_bak")){
					animertHopper.animation.Play("panikk_bak");
				}
			}else{
				// Uses the "luft" clip as a pose table. Speed 0 and a time taken from the body
				// rotation pick one frame, Sample applies it, and disabling the state keeps the
				// clip from advancing on its own.
				animertHopper.animation.Play("luft");
				animertHopper.animation["luft"].enabled = true;
				animertHopper.animation["luft"].speed = 0;
				animertHopper.animation["luft"].time = 0.33333f-transform.rotation.z;
				animertHopper.animation.Sample();
				animertHopper.animation["luft"].enabled = false;
			}
		}
	}
	
  /// <summary>
  /// Input is read here every frame, while the physics waits for FixedUpdate. inputRotationZ is
  /// assigned, not added, so only the last frame's key before a fixed step counts.
  /// </summary>
  void Update (){
  	if (state == "BOMMEN"){
			if (InputControl.StartInput()){
				LetGo();
  		}
  	}else if (state == "INRUN"){
  		// Take-off is accepted only from wE1 + 25 up to wInrun. Past wInrun, FixedUpdate calls
  		// PassiveJump instead.
  		if (x >= vb.wE1 + 25 && x <= vb.wInrun){
  			JumperInterfaceInterface.isReadyToJump = true;
  			if (InputControl.JumpInput()){
  				Jump();
  			}	
  		}
  	}else if (state == "AIRBORNE" || state == "AIRBORNE_LANDING"){
  		
  		if (!satset){
	    	// After a passive take-off (satset still false), a late jump is still allowed until
	    	// the body is 4 units past wInrun.
	    	if (transform.position.x < vb.wInrun + 4 && InputControl.JumpInput()){
	  			LateJump();
	  		}
  		}
  		
  		
  		// Rotation input works only outside EasyMode and past wInrun + 10. If both keys are held,
  		// Right wins because it is checked second. Either key also ends the take-off phase by
  		// setting satsFerdig.
  		if (!JumperInterfaceInterface.EasyMode()){
	  		if (transform.position.x > vb.wInrun + 10){
	  			
					if (InputControl.LeftInput()){
						inputRotationZ = 2;
						satsFerdig = true;
						if (state == "AIRBORNE"){
							luftanim();
						}
					}
					if (InputControl.RightInput()){
						inputRotationZ = -2;
						satsFerdig = true;
						if (state == "AIRBORNE"){
							luftanim();
						}
					}
				}
			}
  		
  		
  		if (state == "AIRBORNE"){
	  		
	  		
	  		// The landing prompt needs the body low enough: below 8 between wInrun + 40 and wInrun
	  		// + 150, and below 12 beyond that. The flag is cleared only when landing starts or in
	  		// ToGround.
	  		float hoyde = vb.HeightAboveCurve(transform.position.x, transform.position.y);

		  	if (transform.position.x > vb.wInrun + 40){
		  		if (transform.position.x < vb.wInrun + 150){
		  			if (hoyde < 8.0f){
		  				JumperInterfaceInterface.isReadyToLand = true;
		  			}
		  		}else{
		  			if (hoyde < 12.0f){
		  				JumperInterfaceInterface.isReadyToLand = true;
		  			}
		  		}
		  	}
	  		
	  		// Pressing land switches to AIRBORNE_LANDING and zeroes stateTime. How soon after this
	  		// touchdown happens decides telemark or not.
	  		if (JumperInterfaceInterface.IsReadyToLand() && InputControl.LandInput()){
	  			SetState("AIRBORNE_LANDING");
	  			JumperInterfaceInterface.isReadyToLand = false;
	  			animertHopper.animation.CrossFade("tilLanding", 0.3f);
	  		}
  		}
  		
  	}
  	
  }
	
	/// <summary>
	/// One fixed step of flight. Speed is reduced by drag, pushed by wind, lifted after a take-off
	/// and pulled down by accY. The body angle then turns with the airflow or input, and the body
	/// moves by the new speed. Contact with the curve ends the flight.
	/// </summary>
	void UpdatePositionInAir() {
  	
  	// Both components shrink by the drag fraction. Example: speed 0.8 at a 30° deviation gives
  	// 0.021 * 0.5 * 0.64 ≈ 0.0067, a 0.67% loss this step.
  	Vector3 speed2 = new Vector3(speed.x*(1-luftmotstand()), speed.y*(1-luftmotstand()), 0);
  	
  	
  	speed2 = new Vector3(speed2.x + 0.00085f*WindMaker.Wind(), speed2.y - 0.00148f*WindMaker.Wind(), 0);
  	
  	
  	float rotasjonsfaktor = Mathf.Cos(Mathf.PI*rotationZ/180);
  	
  	// Lift exists only after a take-off. With rotationZ at 0 it is 0.0081, leaving a net fall of
  	// 0.012 - 0.0081 = 0.0039 per step before wind.
  	if (satset){
  		speed2 = new Vector3(speed2.x, speed2.y + 0.0081f * rotasjonsfaktor, 0);
  	}else{

  		speed2 = new Vector3(speed2.x, speed2.y, 0);
  	}
  	
  	
  	
  	
  	// In normal mode the body turns toward the speed direction at twice the sine of the deviation.
  	// In EasyMode it is held at -10 degrees, or eased a quarter of the way toward the slope angle
  	// while landing.
  	if (!JumperInterfaceInterface.EasyMode()){
  		rotationZ -= fartsflate() * 2;
  	}else if (state == "AIRBORNE_LANDING"){
  		rotationZ = rotationZ + (vb.AngleFromXInDegrees(transform.position.x) - rotationZ)/4;
  	}else{
  		rotationZ = -10;
  	}
  	
  	
  	// Input from Update is used once and cleared, so each key press turns the body by 2 degrees
  	// per fixed step.
  	rotationZ += inputRotationZ;
  	inputRotationZ = 0;
  	
  	
  	speed2 = new Vector3(speed2.x + acceleration.x, speed2.y + acceleration.y, 0);

  	speed = speed2;
  	
  	Vector3 nyPosition = new Vector3(transform.position.x + speed.x, transform.position.y + speed.y, transform.position.z);
		transform.position = nyPosition;
		// The drawn rotation is offset 12 degrees from rotationZ. VinkelAvvik reads this drawn
		// angle, so the offset also shifts the landing check.
		transform.rotation = Quaternion.AngleAxis(rotationZ+12, new Vector3(0, 0, 1));

		
  	if (satset){
  		
  		// The take-off clip counts as finished at 98% of its length unless rotation input already
  		// ended it.
  		if (!satsFerdig && animertHopper.animation["sats"].normalizedTime >= 0.98f){
  			satsFerdig = true;
  			animertHopper.animation.Play("luft");
  		}
  		
  		if (satsFerdig){
	  		if (state == "AIRBORNE"){

	  			// Deviation below -90 or above 40 sets a panic flag. Both flags stay set until
	  			// Reset, and luftanim then keeps playing the panic clip.
	  			float avvik = avvikFraFartsretning();
	  			
	  			if (!JumperInterfaceInterface.EasyMode()){
	  				luftrot += Mathf.Abs(avvik);
	  			}
	  			
	  			if (avvik < -90){
	  				panikk_bak = true;
	  			}else if (avvik > 40){
	  				panikk_fram = true;
	  			}
	  			
	  			luftanim();
	  		}else{
	  			// Each step spent in AIRBORNE_LANDING adds a fixed 10 to luftrot, whatever the
	  			// mode.
	  			luftrot += 10;
	  		}
	  		
	  	}
  	}
  	
  	
  	float vristorsj = 12;
  	float vristorsjFrak = 6;
  	
  	if (JumperInterfaceInterface.EasyMode()){
  		// Rolls the body around x with an amplitude of 12 * rotationZ * π/180 degrees, or a fixed
  		// 16 in EasyMode. The period is 2π/6 ≈ 1.05 units of stateTime, about 31 fixed steps.
  		transform.Rotate(new Vector3(1, 0, 0), vristorsj * 16*0.0174532925f*Mathf.Sin(stateTime*vristorsjFrak));
  	}else{
  		transform.Rotate(new Vector3(1, 0, 0), vristorsj * rotationZ*0.0174532925f*Mathf.Sin(stateTime*vristorsjFrak));
  	}
  	
  	// Touchdown happens once the body is at or below the curve height at its x.
  	if (transform.position.y <= -vb.YFromX(transform.position.x)){
  		
  		float vinkelAvvik = VinkelAvvik();
  		
  		
  		//Landing
  		if (Mathf.Abs(vinkelAvvik) < 10 || JumperInterfaceInterface.EasyMode()){
	  		// Clean landing: within 10 degrees of the slope (any angle in EasyMode), with land
	  		// pressed beforehand. A deviation under 7 scores 0, otherwise 0.5.
	  		if (state == "AIRBORNE_LANDING"){
	  			
	  			if (Mathf.Abs(vinkelAvvik) < 7){
	  				nedslagskvalitet = 0;
	  			}else{
	  				nedslagskvalitet = 0.5f;
	  			}
	  			
	  			// Telemark requires touchdown within 0.6 stateTime of pressing land (about 18
	  			// steps). EasyMode allows 0.5 for telemark, up to 1 for a normal landing and up to
	  			// 1.5 for landing_bak, after which the jumper falls.
	  			if (JumperInterfaceInterface.EasyMode()){
		  			if (stateTime < 0.5f){
		  				Land("landing_telemark");
		  			}else if (stateTime < 1f){
		  				Land("landing");
		  			}else if (stateTime < 1.5f){
		  				nedslagskvalitet = 1;
		  				Land("landing_bak");
		  			}else{
		  				Fall("fall_mage");
		  			}
		  		}else if (stateTime < 0.6f){
	  				Land("landing_telemark");
	  			}else{
	  				Land("landing");
	  			}
	  			// Returning here keeps the checks below from also handling the same touchdown.
	  			return;
	  		}
	  	}

  		
  		// Rough landing, up to 24 degrees off, only in AIRBORNE_LANDING. Example: a deviation of
  		// -16 scores 2 and plays landing_fram. Every touchdown still in AIRBORNE, without land
  		// pressed, reaches one of the Fall branches below.
  		if (Mathf.Abs(vinkelAvvik) < 24 && state == "AIRBORNE_LANDING"){
  			
  			if (Mathf.Abs(vinkelAvvik) < 11){
  				nedslagskvalitet = 1;
  			}else if (Mathf.Abs(vinkelAvvik) < 15){
  				nedslagskvalitet = 1.5f;
  			}else if (Mathf.Abs(vinkelAvvik) < 18){
  				nedslagskvalitet = 2f;
  			}else{
  				nedslagskvalitet = 2.5f;
  			}
  			
  			if (nedslagskvalitet <= 1f){
  				Land("landing");
  			}else if (vinkelAvvik < 0){
  				Land("landing_fram");
  			}else{
  				Land("landing_bak");
  			}

  		}else if (vinkelAvvik > 0){
  			//Baklengs fallrotasjon
  			if (vinkelAvvik < 24){
  				
  				if (state == "AIRBORNE_LANDING"){
  					Fall("fall_mage");
  				}else{
  					Fall("fall_rygg");
  				}
  			}else{
  				Fall("fall_rygg2");
  			}
  		}else if (vinkelAvvik > -24){
  			//Framlengs fallrotasjon
  			Fall("fall_mage");
  		}else{
  			
  			// Deviations of -24 or less fall: below -90 plays fall_rygg2, otherwise fall_mage2.
  			if (vinkelAvvik < -90){
  				Fall("fall_rygg2");
  			}else{
  				Fall("fall_mage2");
  			}
  		}
  	}
	}
	
	
	/// <summary>
	/// stateTime grows by a fixed 0.0333 per call, independent of Time.fixedDeltaTime.
	/// </summary>
	void FixedUpdate(){
		

	  stateTime += 0.0333f;

	  
  	// A reset request is handled before the state logic, so the rest of this step already runs in
  	// BOMMEN.
  	if (JumperInterfaceInterface.PleaseReset()){Reset();}
  	if (state == "BOMMEN"){
  		
	  	if (JumperInterfaceInterface.SoundIsOn()){
				WindSound.volume = Mathf.Abs(WindMaker.Wind());
			}
	  	
	  	if (animertHopper.animation.IsPlaying("bommen_pust")){
		  	// While breathing, each step has a 0.3% chance to play one of five fidget clips, each
		  	// taking a 0.2 band of bomtot. Once nothing is playing, breathing restarts at a random
		  	// speed from 0.25 to 0.75.
		  	if (Random.value < 0.003){
			  	float bomtot = Random.value;
			  	if (bomtot < 0.2){
		  			animertHopper.animation.Play("bommen_nakke");
		  			animertHopper.animation["bommen_nakke"].speed = 0.25f + Random.value * 0.5f;
		  		}else if (bomtot < 0.4){
		  			animertHopper.animation.Play("bommen_sko1");
		  			animertHopper.animation["bommen_sko1"].speed = 2f;
		  		}else if (bomtot < 0.6){
		  			animertHopper.animation.Play("bommen_sko2");
		  			animertHopper.animation["bommen_sko2"].speed = 2f;
		  		}else if (bomtot < 0.8){
		  			animertHopper.animation.Play("bommen_brille");
		  			animertHopper.animation["bommen_brille"].speed = 2f;
		  		}else{
		  			animertHopper.animation.Play("bommen_hjelm");
		  			animertHopper.animation["bommen_hjelm"].speed = 2f;
		  		}
		  	}
	  	}else if (!animertHopper.animation.isPlaying){
	  		animertHopper.animation.Play("bommen_pust");
	  		animertHopper.animation["bommen_pust"].speed = 0.25f + Random.value * 0.5f;
	  	}
	  	
	  }else if (state == "PRE_INRUN"){
			// Waits until the inrun clip has started advancing, then gives the body its starting
			// speeds and hands over to INRUN.
			if (animertHopper.animation["inrun"].time > 0){
				animertHopper.animation["inrun"].speed = 2;
				SetState("INRUN");
			  if (JumperInterfaceInterface.SoundIsOn()){
					WindSound.Stop();
					OvarennSound.Play();
				}
				groundVelocity = 0.1f;
			  groundVelocityX = 0.5f;
	  	}
	  }else if (state == "INRUN"){
			UpdatePositionAlongCurve();
			
			// The chime is started only if it is not already playing, so it plays once while x is
			// between 20 and 25.
			if (x > 20 && x < 25 && JumperInterfaceInterface.SoundIsOn() && !DingDongSound.isPlaying){
				DingDongSound.volume = 0.3f;
				DingDongSound.Play();
			}
			
			//passiv hopping
			if (x >= vb.wInrun){//Hopperen har passert hoppegrensa
  			// Reaching wInrun without a take-off forces a passive jump.
  			PassiveJump();
  		}
			
  	}else if (state == "AIRBORNE"){
  		//bruker ikke UpdatePositionAlongCurve
  		//position skal oppdateres fortløpende i flukt
  		
  		if (transform.position.x > vb.wInrun + 10 && transform.position.x < vb.wInrun + 100){
  			// The take-off comment shows only while x is between wInrun + 10 and wInrun + 100.
  			JumperInterfaceInterface.showSatsComment = true;
  		}else{
  			JumperInterfaceInterface.showSatsComment = false;
  		}
  		
  		UpdatePositionInAir();
  		
  		if (JumperInterfaceInterface.SoundIsOn()){
				// Crowd volume grows with distance flown: 200 units past wInrun gives 0.5.
				CrowdSound.volume = (transform.position.x - vb.wInrun)/400;
			}
  	}else if (state == "AIRBORNE_LANDING"){
  		UpdatePositionInAir();
  		
  		if (JumperInterfaceInterface.SoundIsOn()){
				CrowdSound.volume = (transform.position.x - vb.wInrun)/400;
			}
  	}else if (state == "LANDED"){
  		// Once sletteshow is set the body is parked, so curve updates stop.
  		if (!sletteshow){
	  		UpdatePositionAlongCurve();
	  		
	  		//plog!
	  		if (transform.position.x > vb.wU + 20){
	  			if (transform.position.x < vb.wU + 30){
		  			animertHopper.animation.Play("plog");
	  			}
	  		}
	  	}
  	}else if (state == "FALL"){
  		if (!sletteshow){
	  		UpdatePositionAlongCurve();
	  	}
  	}
  	
  	
  	
  	
  	if (state == "AIRBORNE" || state == "AIRBORNE_LANDING"){
	  	// In flight the shadow is placed on the curve below the body and tilted to the slope.
	  	// Otherwise it is moved far out of view.
	  	skygge.position = new Vector3(transform.position.x, -vb.YFromX(transform.position.x), 0);
  		skygge.rotation = Quaternion.AngleAxis(vb.AngleForSkisDegrees(transform.position.x), new Vector3(0, 0, 1));
  	}else{
  		skygge.position = new Vector3(0, 1000, 0);
  		skygge.rotation = transform.rotation;
  	}
  	
	}
	
	
	
	
	
	private float VinkelAvvik(){
		// eulerAngles.z lies from 0 to 360, so subtracting 360 maps the drawn angle into -360..0
		// before the slope angle at x is subtracted.
		return transform.eulerAngles.z - 360 - vb.AngleFromXInDegrees(transform.position.x);
	}
	
	
	/// <summary>
	/// Returns every per-jump value to its start state and puts the body back on the curve at
	/// startX. recordLength is kept across resets.
	/// </summary>
	void Reset(){
	
		JumperInterfaceInterface.pleaseReset = false;
		
		
		sprut.emit = false;
		sprut.minSize = 0.04f;
		sprut.maxSize = 0.08f;
		sprut.minEmission = 50;
		sprut.maxEmission = 50;
		
		tuppsprut.emit = false;
		
		
		x = startX;
		satset = false;
		satsFerdig = false;
		groundVelocity = 0;
		groundVelocityX = 0;
		luftrot = 0;
		panikk_bak = false;
		panikk_fram = false;
		nedslagskvalitet = 0;
		// Restores the slope gain that UpdatePositionAlongCurve may have zeroed.
		groundVelocityConstant = gvc;
		
		SetState("BOMMEN");
		
		
		transform.position = new Vector3(x, -vb.YFromX(x), 0);
		
		transform.rotation = Quaternion.AngleAxis(vb.AngleFromXInDegrees(x), new Vector3(0, 0, 1));
		
		//Vi lager litt variasjon i syns-posisjonen i bommen
		bomcampos = Random.Range(0, 6);
		// Integer Random.Range excludes its upper bound, giving 0..5 and 0..2, which are the cases
		// CameraPosition and FOV handle.
		slettecampos = Random.Range(0, 3);
		Debug.Log("bomcampos " + bomcampos);
		
		
		animertHopper.animation.Play("bommen_pust");
  	animertHopper.animation["bommen_pust"].speed = 0.5f;
  	
  	if (JumperInterfaceInterface.SoundIsOn()){
			FallSound.Stop();
			UnnarennSound.Stop();
			WindSound.Play();
		}
		
		sletteshow = false;
		
		JumperInterfaceInterface.isReadyToStart = true;
		JumperInterfaceInterface.showSmallSuper = true;
		JumperInterfaceInterface.showBigSuper = false;
		
		dressup();
	}
	
	/// <summary>
	/// Chooses mask, goggle, glove, head, suit and helmet textures from the country number.
	/// sharedMaterial is changed, so every renderer using that material changes too.
	/// </summary>
	void dressup(){
		int land = JumperInterfaceInterface.Country();
		
		if (land == 2){
			RendererTilMaske.sharedMaterial.mainTexture=MaskTexBlack;
			maske.active = true;
		}else if (land == 8 || land == 17){
			RendererTilMaske.sharedMaterial.mainTexture=MaskTexRed;
			maske.active = true;
		}else{
			maske.active = false;
		}
		
		
		if (land < 2){//Lys hud
			RendererTilBriller.sharedMaterial.mainTexture=BrilleTexLys1;
		}else if (land == 11){
			RendererTilBriller.sharedMaterial.mainTexture=BrilleTexUkr;
		}else if (land == 9){
			RendererTilBriller.sharedMaterial.mainTexture=BrilleTexLys2;
		}else if (land == 2 || land == 5 || land==8 || land==10 || land==12 || land>13){
			RendererTilBriller.sharedMaterial.mainTexture=BrilleTexMork1;
		}else{//Mellom hudfarge
			RendererTilBriller.sharedMaterial.mainTexture=BrilleTexMork2;
		}
		
		if (land == 4 || land == 5){
			RendererTilHanske.sharedMaterial.mainTexture=HanskeTexMork;
		}else if (land == 6 || land == 7 || land == 10 || land == 13 || land == 14 || land == 18){
			RendererTilHanske.sharedMaterial.mainTexture=HanskeTexLys;
		}else if (land == 8){
			RendererTilHanske.sharedMaterial.mainTexture=HanskeTexRaud;
		}else if (land == 12){
			RendererTilHanske.sharedMaterial.mainTexture=HanskeTexGul;
		}else{
			RendererTilHanske.sharedMaterial.mainTexture=HanskeTexSvart;
		}
		
		if (land == 1){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex1;
		}else if (land == 3){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex3;
		}else if (land == 4){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex4;
		}else if (land == 7){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex7;
		}else if (land == 9){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex9;
		}else if (land == 13){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex13;
		}else if (land == 14){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex14;
		}else if (land == 15){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex15;
		}else if (land == 16){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex16;
		}else if (land == 18){
			RendererTilHode.sharedMaterial.mainTexture=HodeTex18;
		}else{
			RendererTilHode.sharedMaterial.mainTexture=HodeTex0;
		}
		
		
		
		// Country must be 0..18, because both arrays have 19 slots.
		RendererTilDressen.sharedMaterial.mainTexture=BodyTex[land];
		
		RendererTilHjelm.sharedMaterial.mainTexture=HjelmTex[land];
	}
	
	
	/// <summary>
	/// Called from BOMMEN on start input. FixedUpdate moves on to INRUN once the inrun clip has
	/// begun.
	/// </summary>
	void LetGo(){
		JumperInterfaceInterface.isReadyToStart = false;

  	SetState("PRE_INRUN");
  	
  	
  	sprut.emit = true;

  	animertHopper.animation.Play("inrun");
  	if (JumperInterfaceInterface.SoundIsOn()){
			CrowdSound.Stop();
		}
	}
		
	/// <summary>
	/// LANDED is set before ToGround, so ToGround's FALL check sees a landing.
	/// </summary>
	void Land(string landingstype){
		SetState("LANDED");
		ToGround(landingstype);
		
  	if (jumpLength > recordLength){
  		recordLength = jumpLength;
  	}
  	
  	if (JumperInterfaceInterface.SoundIsOn()){
			UnnarennSound.Play();
		}
  	
  	// Forward and backward landings play at double speed, the others at a random 0.55–0.85.
  	if (landingstype == "landing_fram" || landingstype == "landing_bak"){
  		animertHopper.animation[landingstype].speed = 2;
  	}else{
  		animertHopper.animation[landingstype].speed = Random.value * 0.3f + 0.55f;
  	}
  	
  	animertHopper.animation.Play(landingstype);
	}
	
	/// <summary>
	/// FALL is set before ToGround, so the fall scoring there applies.
	/// </summary>
	void Fall(string falltype){
		SetState("FALL");
  	
  	// Random value from -10 to 10.
  	fallrotasjonY = 20 * Random.value - 10;
  	
  	ToGround(falltype);
  	
  	if (JumperInterfaceInterface.SoundIsOn()){
			FallSound.Play();
		}
  	animertHopper.animation.Play(falltype);
	}
	
	
	/// <summary>
	/// Ends the flight. It hands the flight speed back to curve motion, measures and scores the
	/// jump, starts the landing spray and sends the result.
	/// </summary>
	void ToGround(string landingstype){
		
		JumperInterfaceInterface.isAcceptingRotationInput = false;
  	JumperInterfaceInterface.showJumpSpeed = false;
  	JumperInterfaceInterface.isReadyToLand = false;
  	
  	if (JumperInterfaceInterface.SoundIsOn()){
			AirSound.Stop();
		}
		
		
		
		// Curve motion resumes from the landing point at the flight's horizontal speed.
		groundVelocityX = speed.x;
		x = transform.position.x;
		
		// Rounds to the nearest half unit: a LengthFromX of 183.3 gives 366.6 → 367 → 183.5.
		jumpLength = Mathf.Round(vb.LengthFromX(x) * 2)/2;
  	// Turns the flight total into a per-length rate, so long jumps are not penalised for their
  	// extra steps.
  	luftrot = luftrot / jumpLength;
  	
  	//Flukttid
  	float flukttid = 20;
  	bool fall = false;
  	
  	// Rates below 18 keep 20 points and rates below 120 lose rate/12. Anything higher gets 10.5
  	// before the adjustments below.
  	if (luftrot < 18){
  		flukttid = 20 - nedslagskvalitet;
  	}else if(luftrot < 120){
  		flukttid = Mathf.Round(20 - luftrot/12) - nedslagskvalitet;
  	}else{//Manglende rotasjon = fallt/mage
  		flukttid = 10.5f;
  	}
  	
  	// A fall loses 10 more with a floor of 3. For example, 20 - 0 - 10 = 10.
  	if (state == "FALL"){
  		fall = true;
  		flukttid -= 10;
  		if (flukttid < 3 ){
  			flukttid = 3.0f;
  		}
  	} else{
  		// Example: rate 24 gives round(20 - 2) = 18. A telemark skips the 2.5 cut, and a length of
  		// 205 loses (225 - 205)/20 = 1, giving 17. The result is never below 10.5.
  		if(landingstype != "landing_telemark"){
  			flukttid -= 2.5f;
  		}
  		
  		
  		if (jumpLength < 225){
  			flukttid -= (225 - jumpLength)/20;
  			flukttid = Mathf.Round(flukttid * 2)/2;
  		}
  		
  		if (flukttid < 10.5f){
  			flukttid = 10.5f;
  		}
  	}
  	
  	
  	

  	
  	sprut.emit = true;
		sprut.minSize = 0.5f;
		sprut.maxSize = 1.2f;
		sprut.minEmission = 200;
		sprut.maxEmission = 300;
		
		tuppsprut.emit = true;
		tuppsprut.minSize = 0.8f;
		tuppsprut.maxSize = 2;
		tuppsprut.minEmission = 50;
		tuppsprut.maxEmission = 100;
  	
  	// Always reached once per touchdown, since both Land and Fall call ToGround.
  	JumperInterfaceInterface.sendResult (jumpLength, flukttid, fall);
	}
	


	/// <summary>
	/// Take-off from INRUN. The flight speed starts at the ground speed with a small downward
	/// slope, and the grade depends on how far before wInrun the key was pressed.
	/// </summary>
	void Jump(){
		
		speed = new Vector3(groundVelocityX, -0.1f*groundVelocityX, 0);//speed = groundspeed

  	//Animasjonen
  	animertHopper.animation.Play("sats");
  	animertHopper.animation["sats"].speed = 2;
  	
  	satset = true;
  	
  	// Example: pressing 3.2 units before wInrun falls in the second band and shows 3.
  	float bortefra = vb.wInrun - x;

  	
  	if (bortefra < 2){
  		JumperInterfaceInterface.satsComment = "PERFEKT SATS (" + Mathf.Round(bortefra) + ")";
  	}else if (bortefra < 4){
  		JumperInterfaceInterface.satsComment = "GOD SATS (" + Mathf.Round(bortefra) + ")";
  	}else if (bortefra < 6){
  		JumperInterfaceInterface.satsComment = "OK SATS (" + Mathf.Round(bortefra) + ")";
  	}else if (bortefra < 8){
  		JumperInterfaceInterface.satsComment = "TIDLIG SATS (" + Mathf.Round(bortefra) + ")";
  	}else{
  		JumperInterfaceInterface.satsComment = "FOR TIDLIG SATS (" + Mathf.Round(bortefra) + ")";
  	}
  	
  	
  	
  	if (JumperInterfaceInterface.SoundIsOn()){
			SatsSound.Play();
		}
  	ToAir();
	}
	
	/// <summary>
	/// Late take-off after a passive one. It replaces the flight speed with 90% of the ground speed
	/// at a -0.15 slope and sets satset, which enables lift. ToAir is not called because the state
	/// is already AIRBORNE.
	/// </summary>
	void LateJump(){
		speed = new Vector3(groundVelocityX * 0.90f, -0.15f * groundVelocityX * 0.9f, 0);

  	animertHopper.animation.Play("sats");
  	animertHopper.animation["sats"].speed = 2;
  	
  	satset = true;
  	
  	JumperInterfaceInterface.satsComment = "SEN SATS (" + Mathf.Round(transform.position.x - vb.wInrun) + ")";
  	
  	if (JumperInterfaceInterface.SoundIsOn()){
			SatsSound.Play();
		}
	}
	
	/// <summary>
	/// Snaps the body back to just before wInrun and launches it without satset, so there is no
	/// lift unless LateJump follows.
	/// </summary>
	void PassiveJump(){
  	x = vb.wInrun - 0.5f;
		Vector3 nyPosition = new Vector3(x, -vb.YFromX(x), 0);
		transform.position = nyPosition;
  	
  	speed = new Vector3(groundVelocityX * 0.9f, -0.19f * groundVelocityX * 0.9f, 0);
  	
  	JumperInterfaceInterface.satsComment = "INGEN SATS";
  	
  	ToAir();
	}
	
	
	
	/// <summary>
	/// Shared by Jump and PassiveJump. It updates the interface flags, sets gravity, enters
	/// AIRBORNE and aims the body along the launch speed.
	/// </summary>
	void ToAir(){
		JumperInterfaceInterface.isReadyToJump = false;
  	JumperInterfaceInterface.isAcceptingRotationInput = true;
  	
		// Example: groundVelocityX 0.8 gives 10 * 0.8 * 100 / 0.8 = 1000, rounded and divided by
		// 10 to 100.
		JumperInterfaceInterface.jumpSpeed = Mathf.Round(10 * groundVelocityX * 100 / 0.8f) / 10;
  	JumperInterfaceInterface.showJumpSpeed = true;
  	
  	acceleration = new Vector3(0, accY, 0);
  	

  	SetState("AIRBORNE");
  	
  	// Example: speed (0.8, -0.08) gives atan2 ≈ -5.7 degrees.
  	rotationZ = 180*Mathf.Atan2(speed.y, speed.x)/Mathf.PI;
  	
  	transform.rotation = Quaternion.AngleAxis(rotationZ, new Vector3(0, 0, 1));
  	if (JumperInterfaceInterface.SoundIsOn()){
			OvarennSound.Stop();
			AirSound.Play();
			CrowdSound.volume = 0;
			CrowdSound.Play();
		}
  	sprut.emit = false;
	}
	
	/// <summary>
	/// Sine of the angle between the speed direction and the body. It is 0 when the body is aligned
	/// with the speed and ±1 when it is across it, and it drives both drag and the turning in
	/// flight.
	/// </summary>
	float fartsflate(){
		return Mathf.Sin(Mathf.PI * avvikFraFartsretning() / 180);
	}
	
	float avvikFraFartsretning(){
		return fartsretning() - rotationZ;
	}
	
	float fartsretning(){
		return (180*Mathf.Atan2(speed.y, speed.x)/Mathf.PI);
	}

	/// <summary>
	/// Drag fraction per step. It grows with the square of speed and with how far the body is
	/// turned across the speed.
	/// </summary>
	float luftmotstand(){
		return luftmotstandskonstant * Mathf.Abs(fartsflate()) * fart() * fart();
	}
	
	float fart(){
		return Mathf.Sqrt(speed.x * speed.x + speed.y * speed.y);
	}
}
