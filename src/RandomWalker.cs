/*
 * Moves a target Transform to a random spot in a box every delay seconds, passing it once to the
 * AICharacterControl in its children; later moves reuse the same Transform.
 */
using UnityEngine;

public class RandomWalker : MonoBehaviour
{
	public Vector3 center;
	public Vector3 size;
	public float delay;
	public Transform target;
	
	private float lastTimeDirectionChanged;
	private AICharacterControl ai;
	
	private void Start ()
	{
		ai = GetComponentInChildren<AICharacterControl>();
		// x and z fall within plus or minus size of center, while y is center.y plus the walker's
		// own height; the gizmo box is size*2 to match.
		target.position = center + new Vector3(
			Random.Range(-size.x, size.x),
			transform.position.y,
			Random.Range(-size.z, size.z)
		);
		ai.SetTarget(target);
	}
	
	private void Update ()
	{
		if (Time.timeSinceLevelLoad > lastTimeDirectionChanged + delay)
		{
			lastTimeDirectionChanged = Time.timeSinceLevelLoad;
			target.position = center + new Vector3(
				Random.Range(-size.x, size.x),
				transform.position.y,
				Random.Range(-size.z, size.z)
			);
		}
	}
	
	private void OnDrawGizmos ()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube(center, size * 2f);
	}
}
