/*
 * Drives a CharacterController from a joystick. Joystick x turns the body and y moves it forward
 * or back, at a speed scaled by the larger axis. moveDirection.y holds vertical velocity: gravity
 * lowers it each frame and the jump button sets it. Each frame picks Run, Walk or Idled on
 * BearObject. CheckRaycasting probes for ground and, as a side effect, sets the animation and
 * speed. The run button callbacks set isRun, which selects Run or Walk.
 */
using UnityEngine;

public class Dog : MonoBehaviour
{
	public GameObject moveJoystickObject;

	public GameObject runJoystickObject;

	private Joystick moveJoystick;

	private DialogButtonRun runDialogButton;

	private float finalSpeed;

	public GameObject BearObject;

	public float speed = 5f;

	public float jumpSpeed;

	public float runSpeed;

	private int enemyLayer;

	private int obstaclelayer;

	private GameObject[] List_of_Animals;

	private GameObject[] List_of_rabbit;

	private GameObject[] List_of_goats;

	private CharacterController character;

	private Vector3 velocity;

	public GameObject[] enemies;

	private DialogButtonRun jumpButton;

	private DialogButtonRun runButton;

	public bool run;

	public GameObject circleclose;

	public GameObject crossbutton;

	private bool notify;

	public Camera hudcamera;

	private bool show;

	private float distance;

	private Vector3 moveDirection = Vector3.zero;

	public bool isRun;

	private RaycastHit hit;

	private void Start()
	{
		moveJoystick = moveJoystickObject.GetComponent<Joystick>();
		character = GetComponent<CharacterController>();
	}

	public void JumbButton_OnClick()
	{
		moveDirection.y = jumpSpeed;
		BearObject.animation.CrossFade("Jump Low");
	}

	public void OnRunButtonDown()
	{
		isRun = true;
	}

	public void OnRunButtonUp()
	{
		isRun = false;
	}

	private void Update()
	{
		Vector2 input = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
		// Speed follows the larger axis magnitude; at (0.3, -0.8) with speed 6 it is 4.8, and the
		// negative y below sends it backward.
		finalSpeed = speed * ((input.x > input.y) ? input.x : input.y);
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// forward is sampled before this turn and the turn repeats after moving, so each frame
		// yaws by twice the joystick x in degrees.
		transform.Rotate(0f, moveJoystick.GetPosition().x, 0f);
		if (moveJoystick.GetPosition().y < 0f)
		{
			character.SimpleMove(forward * -finalSpeed);
		}
		else
		{
			character.SimpleMove(forward * finalSpeed);
		}
		transform.Rotate(0f, moveJoystick.GetPosition().x, 0f);
		// Gravity of 13 units per second squared builds up here; only JumbButton_OnClick raises
		// the value again.
		moveDirection.y -= 13f * Time.deltaTime;
		character.Move(moveDirection * Time.deltaTime);
		if (Mathf.Abs(moveJoystick.GetPosition().y) > 0f)
		{
			if (Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f)
			{
				BearObject.animation["Run"].speed = ((moveJoystick.GetPosition().y < 0f) ? -1.5f : 1.5f);
				// CheckRaycasting also acts: it crossfades Walk, Run or Idled and sets the speed
				// used next frame.
				if (moveDirection.y <= 0f && !CheckRaycasting())
				{
					BearObject.animation.CrossFade("Run");
				}
			}
		}
		if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.5f)
		{
			// At 0.5 and above, Run plays at 1.5 times y, so y = -0.8 plays it at -1.2, backward.
			BearObject.animation["Run"].speed = 1.5f * moveJoystick.GetPosition().y;
			if (moveDirection.y <= 0f && !CheckRaycasting())
			{
				BearObject.animation.CrossFade("Run");
			}
		}
		else if (moveJoystick.GetPosition().y == 0f && moveDirection.y <= 0f)
		{
			BearObject.animation.CrossFade("Idled");
		}
	}

	public bool CheckRaycasting()
	{
		// Casts 2.5 units down from 0.45 above the pivot. A hit counts as grounded, and running
		// sets speed 9 while walking sets 6.
		Vector3 origin = new Vector3(transform.position.x, transform.position.y + 0.45f, transform.position.z);
		if (Physics.Raycast(origin, transform.TransformDirection(Vector3.down), out hit, 2.5f))
		{
			if (isRun)
			{
				BearObject.animation.CrossFade("Run");
				speed = 9f;
			}
			else
			{
				BearObject.animation.CrossFade("Walk");
				speed = 6f;
			}
			return true;
		}
		BearObject.animation.CrossFade("Idled");
		return false;
	}

	public void mover()
	{
	}
}
