/*
 * Shared helpers: bare GameObject creation, Catmull-Rom interpolation and a comparer ordering
 * Transforms by distance to a fixed point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
	public static GameObject CreateEmpty(Transform parent)
	{
		// The sphere is stripped of renderer, collider and MeshFilter, leaving an object with just
		// a Transform.
		GameObject emptyGameObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		GameObject.DestroyImmediate(emptyGameObject.renderer);
		GameObject.DestroyImmediate(emptyGameObject.collider);
		GameObject.DestroyImmediate(emptyGameObject.GetComponent<MeshFilter>());
		if (parent)
		{
			// With a parent it sits at the parent's position and takes the parent's name plus
			// "_t".
			emptyGameObject.transform.parent = parent;
			emptyGameObject.transform.position = parent.position;
			emptyGameObject.name = parent.name + "_t";
		}
		return emptyGameObject;
	}
	
	public static Vector3 CatmullRom(Vector3 _P0, Vector3 _P1, Vector3 _P2, Vector3 _P3, float _i)
	{
		// Catmull-Rom segment between P1 and P2: _i of 0 gives P1 and 1 gives P2.
		return 0.5f * ((2f * _P1) + (-_P0 + _P2) * _i + (2f * _P0 - 5f * _P1 + 4f * _P2 - _P3) * _i * _i + (-_P0 + 3f * _P1 - 3f * _P2 + _P3) * _i * _i * _i);
	}
	
	public class TransformPlayerDistanceCompararer : Comparer<Transform>
	{
		public Vector3 position;
		
		public TransformPlayerDistanceCompararer(Vector3 pos)
		{
			position = pos;
		}
		
		public override int Compare(Transform x, Transform y)
		{
			float distance1 = (position - x.position).sqrMagnitude;
			float distance2 = (position - y.position).sqrMagnitude;
			// Squared distances are compared, avoiding a square root.
			return distance1.CompareTo(distance2);
		}
	}
}
