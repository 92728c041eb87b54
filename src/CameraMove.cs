/*
 * Moves a camera along a generated path by taking waypoints and rotations from myRotPath's lists,
 * using up one of each whenever the camera comes within 5 units of its current target. Each frame,
 * Update nudges boost while "w" is held and then calls MoveToTarget, which otherwise sets boost from
 * the calibrated tilt, and uses it to drive movement, score, fuel leak, particles, engine sound and blur. ShieldAcum
 * then either charges the shield or triggers it. Start calibrates the tilt, copies the segment
 * counts from the path, and waits two seconds before taking the first target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraMove : MonoBehaviour
{

	//* CAMERA INITIALIZATION * 
	public Vector3 target;

	public Quaternion targetRot; // instance for the rotation to reach
	public Vector3 targetRotPos; // postion of the rotation object

	public int rotationListCounter; //rotation lists counter
	public int targetListCounter; // position list counter

	//affects the lights
	public Material MainMat;

	//time between each repositioning (delta is constant , can be custom to speed up each camera instance)
	public float delta;

	//lerp function multiplier
	public float speed;

	//accelerator
	public float boost;
	public bool _didReset = false;
	public float timeBoosted;

	//rot speed multiplier
	public float omega;

	//path script
	public newProceduralmeshMaking myRotPath;

	//delta
	public float _dist;

	//true delta
	public float _trueDist;

	//duration of delaying camera
	public float counter;

	//r/dist
	public int rotationIndex = 1;
	//acceleration
	public float rotationRate;
	public int min;
	public ScoreManager myScoreManager;

	public int addEvery;

	private int _addCounter;
	private int _segmentCounter;

	public int subSegmentAmount;

	public Vector2 startAcc;

	public ParticleSystem myParticles;

	public TrailRenderer myLine;

	//motion blur script
	public MotionBlur myMotionBlur;

	//shiled bar sript
	public float shiledCounter;
	public float countsForShield;

	//effect Manager
	public EffectManager myEffectsManager;

	private Vector2 dir;

	public UnityEngine.UI.Text myStartAcc;
	public UnityEngine.UI.Text myBoost;
	public UnityEngine.UI.Text myAcc;

	public Matrix4x4 calibrationMatrix;
	public AudioSource myEngingeSound;

	public virtual void  Start ()
	{
		//get the startign calibration matrix for the acceloremtert
		calibrateAccelerometer ();
		//get the inital accelerometer reading
		startAcc.x = Input.acceleration.z;
		startAcc.y = 0;
		dir.y = 0;


		//reset score
		myScoreManager.myScore = 0;
		// Movement starts from the first Update, but no waypoint is taken from the path until this
		// coroutine has finished its two-second wait.
		StartCoroutine(Delay());

		//add the path generators values to the scripts values
		addEvery = myRotPath.addEvery;
		subSegmentAmount = myRotPath.combineEvery;

		_segmentCounter = 1;
		// Starting the counter equal to addEvery makes the first UpdateTargetRot call schedule a
		// segment deletion straight away.
		_addCounter = addEvery;

	}
	

	//used to calibrate the accelerometer
	public virtual void  calibrateAccelerometer (){
		
		Vector3 accel = Input.acceleration;
		// Gives the rotation from straight down -z to the current gravity reading, so the resting
		// pose at start becomes the reference frame.
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0F, 0.0F, -1.0F), accel); 
		// cache the delta rotation 
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0F, 1.0F, 1.0F)); 
		// The inverse is stored so that getAccelerometer undoes the starting tilt, and the resting
		// pose then reads as -z.
		calibrationMatrix = matrix.inverse;
		
	}
	
	//passes the accelerometer 
	public virtual Vector3 getAccelerometer (Vector3 accelerator){
		
		// Every boost computation passes its raw reading through here, so all tilt is measured
		// against the pose held at Start.
		return calibrationMatrix.MultiplyVector(accelerator);
		
	}

	//delays the camera manually by waiting 2 seconds before doing the first update. Waits ensures that the side path generator is ahead.
	public virtual IEnumerator  Delay (){
		yield return new WaitForSeconds(2);
		// The position is taken before the rotation, and both happen together, so the two lists
		// are used up at the same pace.
		UpdateTarget();
		UpdateTargetRot();

	}

	//position repositioner
	public virtual void  UpdateTarget (){

		target = myRotPath.positions[0];

		//remove first one
		myRotPath.positions.RemoveAt(0);
		// The cast truncates the sum. With score 10 and boost 1.72 the score becomes 11, and it
		// only rises by 2 once boost reaches 2.
		myScoreManager.myScore = (int)(myScoreManager.myScore + 1 * boost);
		myScoreManager.UpdateLabels();
	}
	
	//movement code
	public virtual void  MoveToTarget (){

		//dist between target and camera
		_dist = Vector3.Distance(target,transform.position);
		//acceleration
		rotationRate = 1;

		//magic number that gets the time right so the camera is n0t too far away from the target waypoint. Particules speed and rotation speed is affected by this.
		if(_dist < 5){
			
			UpdateTarget();
			UpdateTargetRot();
		}

		//value rendered from passed in accelerometer values
		var accel = getAccelerometer(Input.acceleration);
		// The clamp keeps boost between 1.0 and 2.08. For example, accel.y = 0.1 gives 0.36 + 1.36
		// = 1.72, and any accel.y at or below -0.1 gives exactly 1.0.
		if (!Input.GetKey("w"))
			boost = Mathf.Clamp(accel.y, -0.1f, 0.2f) * 3.6f + 1.36f;

		if (boost >= 1.1f && !_didReset) {
			// The flag makes the leak reset happen once for each crossing above 1.1, not on every
			// boosted frame.
			_didReset = true;
			myScoreManager.currFuelLeakSpeed = myScoreManager.FuelLeakSpeed;
		}
		if (boost < 1.1f) {
			//particle emission is dependant on positioner speed
			myParticles.emissionRate = 0;

			_didReset = false;
			// The leak speed compounds by 0.5% on every frame spent below the threshold, so its
			// growth depends on frame rate.
			myScoreManager.currFuelLeakSpeed = myScoreManager.currFuelLeakSpeed * 1.005f;
		}
		else{
			//particle emission is dependant on positioner speed
			myParticles.emissionRate = (boost*boost) * 15;

		}

		//play pitch and volume is dependant on boost
		myEngingeSound.pitch = (1.2f) * Mathf.Sqrt(boost);
		// boost is at least 1.0 here, so the square root never gets a negative value. At 2.08 the
		// volume is about sqrt(1.08)/2.2 ≈ 0.47.
		myEngingeSound.volume = Mathf.Sqrt(boost - 1)/2.2f;

		//motion blur is affected by accelerator factor
		myMotionBlur.blurAmount = Mathf.Clamp(boost/5, 0, 0.4f);

		//particle size is dependant on accelerator factor
		myParticles.startSize = boost*2;

		// Each frame's step is deltaTime·speed·boost^1.2, and MoveTowards stops at the target
		// without overshooting it.
		transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed *boost * Mathf.Pow(boost, 0.2f));

		//lerp to the correct rotation based on the accelerator factor;
		transform.rotation = Quaternion.Lerp(transform.rotation, targetRot , Time.deltaTime * omega * speed /10 * rotationRate );

	}

	//lets the player accumilate enough boost to be sheilded from obstacls
	//when not enough boost (<shieldCounter) camera accumilates for shield
	//else if enough shield then start the boost shield animations (start the effect manager boost shield)
	public virtual void  ShieldAcum (){

		// The shield fires once the charge passes countsForShield and no shield is active. The
		// charge is not reset in this method.
		if (countsForShield < shiledCounter && !myEffectsManager.myPlayerColl.shield){
			myEffectsManager.StartBoostShield();
		}else if (!myEffectsManager.myPlayerColl.shield){
			// The charge grows by boost⁴ per second, so boost 2 adds 16 per second, while boost 1
			// adds only 1.
			shiledCounter += boost * boost * boost * boost * Time.deltaTime;

		}

	}

	//primary update loop 
	public virtual void  Update (){

		//manual accelerometer code that can be used as a fail safe
		if (Input.GetKey("w")) {

				boost += 1 * Time.deltaTime;
				// Holding the key ramps boost by 1 per second, clamped between 1 and 2.
				boost = Mathf.Clamp(boost, 1, 2);




		}
		else{


			boost -= 1 * Time.deltaTime;
			boost = Mathf.Clamp(boost, 1, 2);
		}
		//movement of positioner
		MoveToTarget();
		//accumilate for shield when boost is a certain amount of seconds
		ShieldAcum();

	}

	//updates the target rot
	public virtual void  UpdateTargetRot (){

		//set the target rast
		targetRot = myRotPath.rotations[1];

		//remove first position
		myRotPath.rotations.RemoveAt(0);

		//check if ti should destroy the segment its in
		if(_addCounter == addEvery){


			//waits 6 seconds before deleting the first segment in the path
			StartCoroutine(DeleteTarget());

			//reset addCounter
			_addCounter = 0;
			//reset couroutine counter
			_segmentCounter = 0;
		}
		else _addCounter++;
	}

	//delayed destroy of target mesh in the rotation
	public virtual IEnumerator  DeleteTarget (){

		// The six-second wait gives the camera time to travel past the segment before it is
		// removed.
		yield return new WaitForSeconds(6);
		
		// This always takes index 0, which relies on mySegmentsList holding the segments
		// oldest-first.
		Destroy(myRotPath.mySegmentsList[0].gameObject);

		//remove it from the list
		myRotPath.mySegmentsList.RemoveAt(0);
	}
}
