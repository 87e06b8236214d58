/*
 * Drives the player's CharacterController: each frame it moves forward at forwardSpeed, sideways
 * by input and down by a gravity term, then tilts the body container to face the resulting
 * velocity. In the listed non-game scenes steering input is ignored and the player runs straight.
 * Movement stops once GameController reports the level over, while the back button keeps working.
 * FixedUpdate multiplies the speeds by speedIncreaseRate every physics step, so they grow
 * geometrically when the rate is above 1.
 */
using UnityEngine;

public class PlayerCharacterController : MonoBehaviour 
{
	public float 		forwardSpeed = 0.5f, horizontalSpeed = 0.5f, gravity = 1.0f, tilt = 0.2f;
	public Transform 	playerBodyContainer;
	
	private	CharacterController cc;
	private SceneLoader sceneLoader;
	private GameController gameController;
	private bool ignoreAxis;
	
	private	float	speedIncreaseRate = 1;
	
	void Start () 
	{
		cc = GetComponent<CharacterController>();
		sceneLoader = GameObject.FindWithTag("SceneLoader").GetComponent<SceneLoader>();
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		ignoreAxis = GlobalProperties.currentSceneName == "Menu" 
					|| GlobalProperties.currentSceneName == "Purchases"
					|| GlobalProperties.currentSceneName == "Credits"
					|| GlobalProperties.currentSceneName == "GameComplete"
					|| GlobalProperties.currentSceneName == "RateApp";
	}
	
	void Update () 
	{
		if (!gameController.IsLevelOver()) 
		{
			HandleControllers();
		}
		
		HandleBackButtons();
	}

	void FixedUpdate() 
	{
		IncreaseSpeed();
	}
	
	public float GetZ()
	{
		return transform.position.z;
	}
	
	public void SetSpeedIncreaseRate(float playerSpeedIncreaseRate) 
	{
		speedIncreaseRate = playerSpeedIncreaseRate;
	}
	
	void Move(float horizontalAxis) 
	{
		// The vertical step adds -gravity to the current vertical velocity and divides by 60.
		// cc.Move takes a displacement, so all three components are per-frame distances, not
		// scaled by deltaTime.
		float y = (- gravity + cc.velocity.y) / 60;
		cc.Move(new Vector3(horizontalAxis * horizontalSpeed, y, forwardSpeed));
		// Scaling x by tilt keeps the body from turning fully sideways, and LookRotation needs a
		// nonzero vector, hence the check.
		Vector3 direction = new Vector3(cc.velocity.x * tilt, cc.velocity.y, cc.velocity.z);
		if (direction != Vector3.zero)
		{
			playerBodyContainer.rotation = Quaternion.LookRotation(direction);
		}
	}
	
	void HandleControllers()
	{
		
		if (ignoreAxis) 
		{
			Move(0.0f);
			return;
		}
		
		if (Input.touchCount > 0)
		{
			// Touch takes priority: a first touch on the left half of the screen steers left, and
			// anywhere else steers right.
			if (Input.GetTouch(0).position.x < Screen.width / 2) 
			{
				Move(-1);
			} 
			else 
			{
				Move(1);
			}
		}
		else if (Input.GetKey(KeyCode.Joystick1Button2) || Input.GetKey(KeyCode.Joystick1Button4) || Input.GetKey(KeyCode.Joystick1Button6) || Input.GetKey(KeyCode.Joystick1Button8)) 
		{
			// Joystick buttons 2, 4, 6 or 8 steer left here, and 3, 5, 7 or 9 steer right below;
			// otherwise the raw Horizontal axis decides.
			Move(-1);
		} 
		else if (Input.GetKey(KeyCode.Joystick1Button3) || Input.GetKey(KeyCode.Joystick1Button5) || Input.GetKey(KeyCode.Joystick1Button7) || Input.GetKey(KeyCode.Joystick1Button9)) 
		{
			Move(1);
		}
		else 
		{
			Move(Input.GetAxisRaw("Horizontal"));
		}
	}

	void HandleBackButtons() 
	{
		// Escape must be newly pressed, while joystick button 1 counts while held; in the Menu
		// scene nothing happens.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.Joystick1Button1)) 
		{
			if (GlobalProperties.currentSceneName != "Menu")
			{
				sceneLoader.LoadMenu();
			}
		}
	}

	void IncreaseSpeed()
	{
		// Gravity grows with the square of the rate: at 1.01 the speeds rise 1% per physics step
		// and gravity about 2%.
		forwardSpeed *= speedIncreaseRate;
		horizontalSpeed *= speedIncreaseRate; 
		gravity *= speedIncreaseRate * speedIncreaseRate;
	}
	
}
