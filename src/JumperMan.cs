/*
 * Steers a rigidbody sideways from the horizontal axis and jumps it on Space when grounded.
 */
using UnityEngine;

public class JumperMan : MonoBehaviour
{
	private float horizontalInput;

	private bool isGrounded;

	private Rigidbody _rigidbody;

	private void Awake()
	{
		base.gameObject.layer = 10;
		_rigidbody = GetComponent<Rigidbody>();
	}

	private void Update()
	{
		horizontalInput = Input.GetAxis("Horizontal");
		// The mask skips layer 10, set in Awake, so this object's own collider doesn't count as
		// ground.
		isGrounded = Physics.CheckSphere(base.transform.position, 0.8f, ~(1 << base.gameObject.layer));
		if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
		{
			Vector3 velocity = _rigidbody.velocity;
			velocity.y = 10f;
			_rigidbody.velocity = velocity;
		}
		// Scaling by deltaTime keeps the speed added near 10 times the input per second.
		_rigidbody.AddForce(10f * horizontalInput * Vector3.right * Time.deltaTime, ForceMode.VelocityChange);
	}
}
