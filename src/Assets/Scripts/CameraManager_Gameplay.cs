/*
 * Turns mouse and touch input into orbiting, pinch zoom and cube selection for a camera circling
 * the centre of a cube grid. Update sorts each frame into one of three cases: a two-finger zoom, a
 * drag that rotates, or a press that selects cubes through tryToHit. Rotation and zoom set the
 * action flag, and the end of Update then moves the camera out to the orbit distance. controlInit
 * must run after Gameplay is set and before Update, because it builds the orbit target and the
 * distance limits. Selected cubes are handed out through ActionCube and the read-once NeedHitCube.
 */
using UnityEngine;

public class CameraManager_Gameplay : MonoBehaviour {

	private GameplayOnPlaying gameplay;
	public GameplayOnPlaying Gameplay { private get { return gameplay; } set { gameplay = value; } }

	private Transform actionCube;
	public Transform ActionCube{
		get{ return actionCube; }
		private set{ actionCube = value; } }
	
	private bool needHitCube = false;
	/// <summary>
	/// Reading this clears it, so each selection is reported to one read only.
	/// </summary>
	public bool NeedHitCube { get { if(needHitCube){ needHitCube = false; return true; } return false;}
		private set { needHitCube = value; } }

	Vector3 resetTempCube = new Vector3 (-100, -100, -100);
	Vector2 positionTouchDown;
	float timeTouchDown;
	Vector3 tempCube;
	/// <summary>
	/// Each slot is set to 1 once a cube at that integer coordinate along the locked axis is
	/// selected in the current press. Coordinates must therefore lie in 0–9.
	/// </summary>
	int[] cubeSerial = new int[10];
	/// <summary>
	/// Values 0–5 name a signed axis: 0–1 lock selection to z, 2–3 to y and 4–5 to x. Every
	/// rotation sets isInitAxiz, so the next first hit chooses the axis again.
	/// </summary>
	int hitAxix = 0;
	bool isInitAxiz = true;

	bool isFlagsMark = false;

	// DISTANCE//
	float maxDistance = 10;
	float minDistance = 5;
	public float distanceScale = 2.5f;

	// SPEED//
	float xSpeed = 4;
	float ySpeed = 4;
	
	// Limit Y //
	int yMinLimit = -80;
	int yMaxLimit = 80;

	// Zoom //
	float zoomTouchDistance = 20;
	float zoomRate = 0.125f;


	// For smooth //
	float zoomDampening = 25.0f;
	public Vector3 targetOffset;
	
	int doubleTouchCount = 0;

	// Member Value // 
	float xDeg = 0;
	float yDeg = 0;
	float currentDistance;
	float desiredDistance;
	Quaternion currentRotation;
	Quaternion desiredRotation;
	Quaternion rotation;
	Vector3 position;
	Transform targetTransform;
	bool action = false;
	Vector2 touchPosition1, touchPosition2;
	float previousTouchDistance, currentTouchDistance;

	// Use this for initialization
	void Start () {
		enabled = false;
		hitInit ();
	}
	
	private void hitInit(){
		NeedHitCube = false;
		ActionCube = null;
		tempCube = resetTempCube;
		for(int i=0; i < cubeSerial.Length; i++){
			cubeSerial[i] = 0;
		}
	}
	
	/// <summary>
	/// The orbit limits come from the camera's starting distance to the target. At 12 units apart,
	/// zoom stays between 8 (two thirds) and 24 (double). The angles are copied from the transform
	/// so the first drag continues the current view.
	/// </summary>
	public void controlInit(){
		int mx = gameplay.CurrentMaxX;
		int my = gameplay.CurrentMaxY;
		int mz = gameplay.CurrentMaxZ;
		int cx = gameplay.CurrentMinX;
		int cy = gameplay.CurrentMinY;
		int cz = gameplay.CurrentMinZ;

		targetTransform = new GameObject().transform;
		targetTransform.position = CameraUtility.getCameraTargetPosition(new int[]{cx, cy, cz}, new int[]{mx, my, mz});

		float tempDistance = Vector3.Distance (transform.position, targetTransform.position);
		maxDistance = tempDistance * 2;
		minDistance = tempDistance * 2 / 3;

		currentDistance = tempDistance;
		desiredDistance = tempDistance;

		position = transform.position;
		rotation = transform.rotation;
		currentRotation = transform.rotation;
		desiredRotation = transform.rotation;

		xDeg = transform.eulerAngles.y;
		yDeg = transform.eulerAngles.x;
	}

	private bool checkPositionTouch(Vector2 positionTouch){
		if (Mathf.Abs (positionTouch.x - positionTouchDown.x) > 10) {
			return false;
		}
		if (Mathf.Abs (positionTouch.y - positionTouchDown.y) > 10) {
			return false;
		}
		
		return true;
	}

	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 1){
			++doubleTouchCount;			
			tryToZoom();
			timeTouchDown = 0;
			
		}else{
			if(Input.GetButtonDown("Fire1")){
				timeTouchDown = Time.time;
				positionTouchDown = Input.mousePosition;

			}else if(Input.GetButton("Fire1")){
				
				if(timeTouchDown == 0){
					if(doubleTouchCount == 0){
						tryToRotate();

					}else{
						// In the first single-touch frame after a pinch, doubleTouchCount is still
						// nonzero. Resetting the press point here, instead of rotating, keeps the
						// remaining finger from making the view jump.
						positionTouchDown = Input.mousePosition;
					}

				}else if(Time.time - timeTouchDown > 0.1){
					if(checkPositionTouch((Vector2)Input.mousePosition)){
						if((Time.time - timeTouchDown) > 0.3){
							tryToHit();
						}
						
					}else{
						
						if(resetTempCube.Equals(tempCube)){
							timeTouchDown = 0;
							
						}else{
							tryToHit ();
						}
					}
				}
			}else if(Input.GetButtonUp("Fire1")){

				// A release within 0.6 s of the press counts as a tap. Selection state is then
				// cleared for the next press, and the axis is dropped only if the camera rotated
				// after it was chosen.
				if(Time.time - timeTouchDown < 0.6){
					tryToHit();
				}
				tempCube = resetTempCube;
				for(int i=0; i < cubeSerial.Length; i++){
					cubeSerial[i] = 0;
				}
				if(isInitAxiz){
					hitAxix = 0;
				}
			}
			doubleTouchCount = 0;
			
		}

		// The distance is clamped, then eased toward the desired value. With deltaTime 0.02 the
		// factor is 0.02 × 25 = 0.5, which closes half the gap each frame. The camera is then
		// placed that far behind the target along the current rotation.
		if(action){
			desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
			currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
			
			position = targetTransform.position - (rotation * Vector3.forward * currentDistance + targetOffset);

			transform.position = position;
			action = false;
		}
	}
	
	private static float ClampAngle(float angle, float min, float max){
		if(angle < -360){
			angle += 360;
		}
		if(angle > 360){
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}
	
	private void tryToHit(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit) && (hit.transform.tag == "CUBE")) {
			bool isHitCube = false;

			// Test Gameplay State //
			if(gameplay.PlayAction.Equals(PLAY_ACTION.HIT)){

				if(tempCube.Equals(resetTempCube)){	// First Hit
					if(isInitAxiz){
						hitAxix = 0;

						// Measures the camera's distance to points one unit along each signed axis
						// from the target. The loop keeps the farthest, and a tie goes to the
						// later index.
						float[] distances = new float[6];
						distances[0] = Vector3.Distance(transform.position, targetTransform.position + Vector3.forward);
						distances[1] = Vector3.Distance(transform.position, targetTransform.position - Vector3.forward);
						distances[2] = Vector3.Distance(transform.position, targetTransform.position + Vector3.up);
						distances[3] = Vector3.Distance(transform.position, targetTransform.position - Vector3.up);
						distances[4] = Vector3.Distance(transform.position, targetTransform.position + Vector3.right);
						distances[5] = Vector3.Distance(transform.position, targetTransform.position - Vector3.right);

	
						for(int i = 1; i < distances.Length; ++i){
							if(distances[0] <= distances[i]){
								hitAxix = i;
								distances[0] = distances[i];
							}
						}
						isInitAxiz = false;
					}

					switch(hitAxix){
					case 0:
					case 1:
						cubeSerial[(int)hit.transform.position.z] = 1;
						break;
					case 2:
					case 3:
						cubeSerial[(int)hit.transform.position.y] = 1;
						break;
					case 4:
					case 5:
						cubeSerial[(int)hit.transform.position.x] = 1;
						break;
					} 
					isHitCube = true;

				}else if(!tempCube.Equals(hit.transform.position)){	// Second Hit
					switch(hitAxix){
					case 0:
					case 1:
						if(tempCube.x == (int)hit.transform.position.x && tempCube.y == (int)hit.transform.position.y){
							if(cubeSerial[(int)hit.transform.position.z] == 0){
								isHitCube = true;
								cubeSerial[(int)hit.transform.position.z] = 1;
							}
						}
						break;
						
					case 2:
					case 3:
						if(tempCube.x == (int)hit.transform.position.x && tempCube.z == (int)hit.transform.position.z){
							if(cubeSerial[(int)hit.transform.position.y] == 0){
								isHitCube = true;
								cubeSerial[(int)hit.transform.position.y] = 1;
							}
						}
						break;

					case 4:
					case 5:
						if(tempCube.y == (int)hit.transform.position.y && tempCube.z == (int)hit.transform.position.z){
							if(cubeSerial[(int)hit.transform.position.x] == 0)
							{
								isHitCube = true;
								cubeSerial[(int)hit.transform.position.x] = 1;
							}
						}
						break;
					}

				}
			} else{ // Action Flags
				
				// The first cube records whether it has the MARKED flag. Later cubes are accepted
				// only with the same flag state, so one drag never mixes marked and unmarked
				// cubes.
				if(tempCube.Equals(resetTempCube)){	// First Hit
					// Get State //
					CUBE_STATE state = 
						gameplay.CubesStates[(int)hit.transform.position.x, (int)hit.transform.position.y, (int)hit.transform.position.z];

					if(Flag.isFlagsOn((int)state, (int)CUBE_STATE.MARKED)){
						isFlagsMark = true;
					}else{
						isFlagsMark = false;
					}
					isHitCube = true;

				}else if(!tempCube.Equals(hit.transform.position)){ // Second Hit
					CUBE_STATE state = 
						gameplay.CubesStates[(int)hit.transform.position.x, (int)hit.transform.position.y, (int)hit.transform.position.z];

					if(isFlagsMark == Flag.isFlagsOn((int)state, (int)CUBE_STATE.MARKED)){
						isHitCube = true;
					}
				}
			}

			if(isHitCube){
				tempCube.x = hit.transform.position.x;
				tempCube.y = hit.transform.position.y;
				tempCube.z = hit.transform.position.z;
				NeedHitCube = true;
				ActionCube = hit.transform;
			}
		}
	}
	
	private void tryToRotate(){
		isInitAxiz = true;
		
		xDeg += Input.GetAxis("Mouse X") * xSpeed;
		yDeg -= Input.GetAxis("Mouse Y") * ySpeed;
		yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

		desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
		currentRotation = transform.rotation;

		rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
		transform.rotation = rotation;
		
		action = true;
	}
	
	private void tryToZoom(){
		// The second two-touch frame records the starting finger spread, and later frames zoom by
		// how much it changes. A spread grown by 40 px, with deltaTime 0.02 and desiredDistance
		// 10, gives a step of 40 × 0.02 × 0.125 × 10 = 1, so the distance becomes 9. Spreads of 20
		// px or less are ignored.
		if (doubleTouchCount == 2) { 
			// Store both touches.  
			touchPosition1 = Input.touches[0].position;  
			touchPosition2 = Input.touches[1].position;  
			// Find the distance between the touches.  
			previousTouchDistance = Vector2.Distance(touchPosition1, touchPosition2);  
			
		}else if(doubleTouchCount >= 3){
			// Store both touches.  
			touchPosition1 = Input.touches[0].position;  
			touchPosition2 = Input.touches[1].position;  
			currentTouchDistance = Vector2.Distance(touchPosition1, touchPosition2);  
			
			if(currentTouchDistance > zoomTouchDistance && currentTouchDistance != previousTouchDistance){
				desiredDistance -= (currentTouchDistance - previousTouchDistance) * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
				previousTouchDistance = currentTouchDistance;  
				
				action = true;
			}
		}
		
	}
}
