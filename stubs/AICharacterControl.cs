// Stand-in for the engine's sample character AI: walks its object straight toward the target.
using UnityEngine;

public class AICharacterControl : MonoBehaviour
{
	public float speed = 1.5f;
	Transform target;

	public void SetTarget(Transform target) { this.target = target; }

	void Update()
	{
		if (target)
		{
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		}
	}
}
