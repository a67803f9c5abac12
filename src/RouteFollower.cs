/*
 * Drives a detached target Transform along a Route's points, advancing when within damper of the
 * current point and, at the route's end, switching to the linked route for the chosen direction.
 */
using UnityEngine;

public class RouteFollower : MonoBehaviour
{
	public RouteDirection direction;
	public Transform target;
	public Route currentRoute;
	public Transform currentPoint;
	public float damper = 1f;
	
	private void Start()
	{
		if (!target)
		{
			target = Utils.CreateEmpty(transform).transform;
			target.position = transform.position + (transform.forward * 10f);
		}
		// Unparented so the target does not move with this object.
		target.parent = null;
	}
	
	private void FixedUpdate()
	{
		if (currentPoint == null)
		{
			currentPoint = currentRoute.points[0];
		}
		if (Vector3.Distance(transform.position, currentPoint.position) < damper)
		{
			NextPoint();
		}
		// The target covers 5*deltaTime of the remaining gap per step instead of jumping.
		target.position = Vector3.Lerp(target.position, currentPoint.position, 5f * Time.deltaTime);
	}
	
	private void NextPoint()
	{
		int idx = currentRoute.points.IndexOf(currentPoint);
		if (idx + 1 < currentRoute.points.Count)
		{
			currentPoint = currentRoute.points[idx + 1];
		}
		else
		{
			NextRoute();
		}
	}
	
	private void NextRoute()
	{
		currentRoute = currentRoute.routes.GetRoute(direction);
		// Direction resets to Unknown, so a later junction needs a new choice; with no linked
		// route NGameMenu.Instance.OnLost is called.
		direction = RouteDirection.Unknown;
		if (currentRoute)
		{
			currentPoint = currentRoute.points[0];
		}
		else
		{
			NGameMenu.Instance.OnLost();
		}
	}
}
