// Plain replacement of the third-party ThirdPersonController script (the player's walking controller),
// written from what the scripts in src/ call.
using UnityEngine;

public class ThirdPersonController : MonoBehaviour
{
	public float walkSpeed = 6.0f;
	public float trotSpeed = 6.0f;
	public float runSpeed = 6.0f;

	// The speed the player moved at in the last frame.
	public float moveSpeed = 0.0f;

	public void SetSpeed(float pSpeed)
	{
		moveSpeed = pSpeed;
	}

	void Update()
	{
		// The game's input, so the tablet's joystick drives the player as the keys do.
		Vector3 direction = new Vector3(InputManager.GetAxis("Horizontal"), 0, InputManager.GetAxis("Vertical"));
		float amount = Mathf.Min(Mathf.Abs(direction.x) + Mathf.Abs(direction.z), 1.0f);
		moveSpeed = walkSpeed * amount;
		if (amount > 0)
		{
			transform.Translate(direction.normalized * moveSpeed * Time.deltaTime);
		}
	}
}
