/*
 * Moves a train forward at a fixed height while turning toward its target; the player train takes
 * speed from controls, others copy the static player's speed and maxSpeed.
 */
using UnityEngine;

public class TrainController : MonoBehaviour
{
	public static TrainController player;
	public TrainUserControls controls;
	public TextMesh speedometer;
	
	public bool isPlayer;
	public RouteFollower follower;
	public float maxSpeed;
	public float speed;
	public float angularSpeed;
	public float acceleration;
	public Transform target;
	private float fixedY;
	
	private void Awake()
	{
		if (isPlayer)
		{
			player = this;
		}
		if (follower)
		{
			target = follower.target;
		}
		fixedY = transform.position.y;
	}
	
	private void Start()
	{
	}
	
	public void Update()
	{
		if (!isPlayer)
		{
			maxSpeed = player.maxSpeed;
			speed = player.speed;
		}
		else
		{
			float previousSpeed = speed;
			speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);
			if (previousSpeed > speed)
			{
				// Slowing is doubled: going from 10 toward 0 with a lerp step of 1, speed ends at
				// 8.
				speed -= (previousSpeed - speed);
			}
			if (speedometer)
			{
				// Multiplying by 3.6 converts metres per second to km/h.
				speedometer.text = (speed * 3.6f).ToString("0.00") + "\nkm/h";
			}
		}
		// The follower's reach radius scales with top speed, e.g. maxSpeed 20 gives 4.
		follower.damper = maxSpeed / 5;
		angularSpeed = speed / 10;
		Quaternion newRotation = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * angularSpeed);
		Vector3 nextPosition = transform.position + (transform.forward * speed * Time.deltaTime);
		nextPosition.y = fixedY;
		rigidbody.MovePosition(nextPosition);
	}
}
