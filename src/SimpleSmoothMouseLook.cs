using UnityEngine;

/// <summary>
/// Touch-driven camera look. Yaw goes to characterBody when it is set, otherwise it goes to this
/// transform.
/// </summary>
[AddComponentMenu("Camera/Simple Smooth Mouse Look ")]

public class SimpleSmoothMouseLook : MonoBehaviour {

	public Vector2 clampInDegrees = new Vector2(360, 180);
	public Vector2 sensitivity = new Vector2(2, 2);
	public Vector2 smoothing = new Vector2(3, 3);
	public bool X;
	public bool Y;
	public bool lockCursor;

	public Vector2 targetDirection;
	public Vector2 targetCharacterDirection;
	private Vector2 _mouseAbsolute;
	private Vector2 _smoothMouse;

	public PlayerController _PlayerController; 

	public int numTouch; 

		
	// Assign this if there's a parent object controlling motion, such as a Character Controller.
	// Yaw rotation will affect this object instead of the camera if set.
	public GameObject characterBody;

	void Start()
	{

		// Sensitivity and smoothing both come from the saved AimSlider value. If the value is
		// unset it reads 0, which gives sensitivity 0 and smoothing 0.1, so the camera does not
		// turn.
		sensitivity = new Vector2(PlayerPrefs.GetFloat ("AimSlider") , PlayerPrefs.GetFloat ("AimSlider"));
		smoothing = new Vector2(PlayerPrefs.GetFloat ("AimSlider") +0.1f , PlayerPrefs.GetFloat ("AimSlider") +0.1f);
		// Set target direction to the camera's initial orientation.
		targetDirection = transform.localRotation.eulerAngles;

		// Set target direction for the character body to its inital state.
		if (characterBody) 
		{
			targetCharacterDirection = characterBody.transform.localRotation.eulerAngles;
		}
	}

	void Update () {



		// Touch look runs only while AutoNavodka is 0 or 2. Other values freeze the camera in this
		// script.
		if (_PlayerController.AutoNavodka == 0 || _PlayerController.AutoNavodka == 2 ) {
			
	
			if 	(Input.touchCount > 0) 
			{
				_PlayerController.BlockJoy = 1; 
				Vector2 mouseDelta = new Vector2 (0, 0) ; 
		
				// When the left joystick is not held, touch 0 steers the camera. Only moves in the
				// right half of the screen and below two thirds of its height count.
				if (_PlayerController.ClickJoyLeft == 0 && Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Moved) 
				{
					if (Input.GetTouch (0).position.x > Screen.width / 2f) 
					{
						if (Input.GetTouch (0).position.y < Screen.height / 1.5f) 
						{
								mouseDelta = Input.GetTouch (0).deltaPosition;
								numTouch = 0; 
								_PlayerController.BlockJoy = 1;

						}

					}
				}

					if (Input.GetTouch (0).phase == TouchPhase.Ended) 
					{
						_PlayerController.BlockJoy = 0;

					}
				}
			


				// When the left joystick is held, touch 0 belongs to it, so the camera reads touch
				// 1 instead.
				if (_PlayerController.ClickJoyLeft == 1) {
						if (Input.touchCount > 1) 
						{
				if (Input.GetTouch (1).phase == TouchPhase.Moved) 
				{
					if (Input.GetTouch (1).position.x > Screen.width / 2f) 
					{
						if (Input.GetTouch (1).position.y < Screen.height / 1.5f) 
						{

							mouseDelta = Input.GetTouch (1).deltaPosition;
							numTouch = 1; 
						}

					}

				}
			}
				
			if (Input.touchCount > 1) {
					if (Input.GetTouch (1).phase == TouchPhase.Ended) 
				{
						_PlayerController.BlockJoy = 0;
						numTouch = 1; 
				}
			}
				
				}



			// Allow the script to clamp based on a desired target value.
			Quaternion targetOrientation = Quaternion.Euler(targetDirection);
			Quaternion targetCharacterOrientation = Quaternion.Euler(targetCharacterDirection);
		

				// The delta is multiplied by smoothing here and the lerp below divides by it. For
				// example, with smoothing 3 the step is 0.5/3, about 0.17 of the scaled delta.
				mouseDelta = Vector2.Scale (mouseDelta, new Vector2 (sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));

			if (X) {
				_smoothMouse.x = Mathf.Lerp (_smoothMouse.x, mouseDelta.x, 0.5f / smoothing.x);
				 
						}

			if (Y) {
				_smoothMouse.y = Mathf.Lerp (_smoothMouse.y, mouseDelta.y, 0.5f / smoothing.y);
			}

			// Find the absolute mouse movement value from point zero.
			_mouseAbsolute += _smoothMouse;
		
			// Clamp and apply the local x value first, so as not to be affected by world transforms.
			if (clampInDegrees.x < 360)
				_mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, -clampInDegrees.x * 0.5f, clampInDegrees.x * 0.5f);
		
			// Pitch is applied before the base orientation so the clamp works in local space.
			Quaternion xRotation = Quaternion.AngleAxis(-_mouseAbsolute.y, targetOrientation * Vector3.right);
			transform.localRotation = xRotation;
		
			// Then clamp and apply the global y value.
			if (clampInDegrees.y < 360)
				_mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -clampInDegrees.y * 0.5f, clampInDegrees.y * 0.5f);
			
			transform.localRotation *= targetOrientation;

			// If there's a character body that acts as a parent to the camera
			
			
			if (characterBody) {
				// Yaw is rebuilt from the accumulated absolute value each frame, not added as an
				// increment.
				Quaternion yRotation = Quaternion.AngleAxis (_mouseAbsolute.x, characterBody.transform.up);
				characterBody.transform.localRotation = yRotation;
				characterBody.transform.localRotation *= targetCharacterOrientation;
			} else {
				Quaternion yRotation = Quaternion.AngleAxis (_mouseAbsolute.x, transform.InverseTransformDirection (Vector3.up));
				transform.localRotation *= yRotation;
			}
			}
		}



	}
}
