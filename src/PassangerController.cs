using UnityEngine;

public class PassangerController : MonoBehaviour
{
	public Transform target;
}
