/*
 * Keeps a route as an ordered list of point Transforms plus links to follow-on routes keyed by
 * RouteDirection; GetPoints collects children, SortPoints orders and renames them, and SmoothRoute
 * adds midpoints and eases the path with Catmull-Rom.
 */
using UnityEngine;
using System.Collections.Generic;

public class Route : MonoBehaviour
{
	[System.Serializable()]
	public class RoutesDefenition
	{
		public RouteDirection direction;
		public Route route;
	}
	
	[System.Serializable()]
	public class RoutesList
	{
		public RoutesDefenition[] items = new RoutesDefenition[0];
		/// <summary>
		/// Returns the route of the first entry whose direction matches, or null when none does.
		/// </summary>
		public Route GetRoute(RouteDirection direction)
		{
			foreach (RoutesDefenition r in items)
			{
				if (r.direction == direction)
				{
					return r.route;
				}
			}
			return null;
		}
	}
	
	public Color pointsColor = Color.black;
	public Color routesColor = Color.yellow;
	public bool smoothOnStart;
	public List<Transform> points;
	
	[SerializeField]
	public RoutesList routes;
	
	public void GetPoints()
	{
		points = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			points.Add(transform.GetChild(i));
		}
	}
	
	public void SortPoints()
	{
		// Distances are measured from points[0] before sorting, so the first point stays first and
		// the order suits routes moving steadily away from their start; points must not be empty.
		Utils.TransformPlayerDistanceCompararer compararer = new Utils.TransformPlayerDistanceCompararer(points[0].position);
		points.Sort(compararer);
		for (int i = 0; i < points.Count; i++)
		{
			points[i].name = i.ToString();
		}
	}
	
	public void SmoothRoute()
	{
		List<Transform> newPoints = new List<Transform>();
		for (int i = 0; i < points.Count - 1; i++)
		{
			Transform newPoint = Utils.CreateEmpty(transform).transform;
			newPoint.position = Vector3.Lerp(points[i].position, points[i + 1].position, 0.5f);
			newPoints.Add(newPoint);
		}
		points.AddRange(newPoints);
		SortPoints();
		
		// Points move in place, so each step reads the already-smoothed previous point; e.g. 3
		// points become 5 and only points 1 and 2 are moved.
		for (int i = 0; i < points.Count - 3; i++)
		{
			Vector3 p0 = points[i].position;
			Vector3 p1 = points[i + 1].position;
			Vector3 p2 = points[i + 2].position;
			Vector3 p3 = points[i + 3].position;
			points[i + 1].position = Utils.CatmullRom(p0, p1, p2, p3, 0.5f);
		}
	}
	
	private void Start()
	{
		if (smoothOnStart)
		{
			SmoothRoute();
		}
	}
	
	private void Update()
	{
	}
	
	private void OnDrawGizmos()
	{
		if (points != null && points.Count > 0)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{
				Gizmos.color = pointsColor;
				if (points[i] && points[i + 1])
				{
					Gizmos.DrawLine(points[i].position, points[i + 1].position);
				}
			}
			
			if (routes.items.Length > 0)
			{
				for (int i = 0; i < routes.items.Length; i++)
				{
					Gizmos.color = routesColor;
					if (routes.items[i].route && routes.items[i].route.points.Count > 0)
					{
						// Each linked route is drawn as a line from this route's last point to its
						// first point.
						Gizmos.DrawLine(points[points.Count - 1].position, routes.items[i].route.points[0].position);
					}
				}
			}
		}
	}
}
