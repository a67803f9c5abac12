/*
 * Holds the throttle value and switches between inside and outside cameras; SwitchCamera plays a
 * click animation and flips the view after half a second, while GoInside and GoOutside set it at
 * once.
 */
using UnityEngine;

public class TrainUserControls : MonoBehaviour
{
	private float _vertical;
	public Animator richagAnim;
	public Animator camAnim;
	public Camera camInside;
	public Camera camOutside;
	public GameObject cameraGUIButton;
	public GameObject camKabina;
	public GameObject trainMesh;
	public bool canSwitchCamera;
	
	public float vertical
	{
		get { return _vertical; }
		// Throttle stays within 0 to 1, e.g. 1.4 is stored as 1.
		set { _vertical = Mathf.Clamp01(value); }
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if (richagAnim.gameObject.activeInHierarchy)
		{
			richagAnim.SetFloat("SpeedLevel", vertical);
		}
	}
	
	public void SwitchCamera()
	{
		if (canSwitchCamera)
		{
			if (camAnim.gameObject.activeInHierarchy)
			{
				camAnim.SetTrigger("Click");
			}
			Invoke("RealSwitch", 0.5f);
		}
	}
	
	private void RealSwitch()
	{
		// The inside camera's own active flag decides which way the toggle goes.
		if (camInside.gameObject.activeSelf)
		{
			GoOutside();
		}
		else
		{
			GoInside();
		}
	}
	
	public void GoInside()
	{
		// Cancels a pending delayed switch so it cannot undo this direct choice.
		CancelInvoke("RealSwitch");
		camInside.gameObject.SetActive(true);
		camOutside.gameObject.SetActive(false);
		if (cameraGUIButton)
		{
			cameraGUIButton.SetActive(false);
		}
		if (camKabina)
		{
			camKabina.SetActive(true);
		}
		if (trainMesh)
		{
			trainMesh.SetActive(false);
		}
	}
	
	public void GoOutside()
	{
		CancelInvoke("RealSwitch");
		camInside.gameObject.SetActive(false);
		camOutside.gameObject.SetActive(true);
		if (cameraGUIButton)
		{
			cameraGUIButton.SetActive(true);
		}
		if (camKabina)
		{
			camKabina.SetActive(false);
		}
		if (trainMesh)
		{
			trainMesh.SetActive(true);
		}
	}
}
