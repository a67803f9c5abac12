/*
 * Drives the locomotive in level 1 frame by frame and checks its physics, trigger zones, touch
 * controls, camera and track switch, plus two small trigger components tested on their own. Most
 * facts load the level through LoadLocomotiveLevel, which also runs one frame so the level's
 * objects have started. They then set public fields on the locomotive and assert on rigidbody
 * velocities, flags and the camera controller it holds.
 */
using UnityEngine;
using Xunit;

public class LocomotiveTests : EngineTest
{
	Locomotive loco;

	void LoadLocomotiveLevel()
	{
		Application.LoadLevel(1);
		loco = Find<Locomotive>();
		// This first frame lets the loaded objects run their start logic before a test changes any
		// fields.
		Frames(1);
	}

	static void AssertSamePose(Quaternion expected, Quaternion actual)
	{
		// Comparing where forward and up point avoids Euler wrap-around and the two quaternion
		// signs that stand for one rotation.
		Assert.True((expected * Vector3.forward - actual * Vector3.forward).magnitude < 1e-3f);
		Assert.True((expected * Vector3.up - actual * Vector3.up).magnitude < 1e-3f);
	}

	[Fact]
	public void LocomotiveAcceleratesAlongItsUpAxisToTheSliderCap()
	{
		LoadLocomotiveLevel();
		Object.Destroy(GameObject.FindGameObjectsWithTag("Finish")[0]);
		loco.maxSpeedMult = 0.5f;
		// 600 frames of 1/60 s simulate ten seconds; at half the speed multiplier the forward
		// speed settles near 10, with no sideways or vertical drift.
		Frames(600, 1 / 60f);
		Vector3 v = loco.rigidbody.velocity;
		Assert.InRange(v.z, 9.5f, 10.5f);
		Assert.Equal(0, v.x, 3);
		Assert.Equal(0, v.y, 3);
	}

	[Fact]
	public void BoostReverseBrakeAndDragShapeTheDrive()
	{
		LoadLocomotiveLevel();
		loco.maxSpeedMult = 1;
		loco.boost = true;
		loco.revers = true;
		Frames(1);
		// Boost and reverse together give twice the maximum acceleration, negated.
		Assert.Equal(-2 * loco.maxAccel, loco.accel);
		Assert.True(loco.rigidbody.velocity.z < 0);

		loco.boost = loco.revers = false;
		loco.accel = 100;
		loco.brake = 0;
		// With brake 0 and a large accel, one frame still takes the speed below 9.8, and the first
		// wagon's spin falls from 10 to 9.
		loco.rigidbody.velocity = new Vector3(0, 0, 10);
		loco.wagons[0].rigidbody.angularVelocity = new Vector3(0, 10, 0);
		Frames(1);
		Assert.True(loco.rigidbody.velocity.z < 9.8f);
		Assert.Equal(9, loco.wagons[0].rigidbody.angularVelocity.y, 3);

		loco.gameIsFinish = true;
		loco.rigidbody.velocity = new Vector3(0, 0, 10);
		Frames(1);
		// Once the game is finished, a speed of 10 becomes exactly 9.8 after one 0.02 s frame, a
		// 2% drop.
		Assert.Equal(9.8f, loco.rigidbody.velocity.z, 3);
	}

	[Fact]
	public void FinishWinsCabZonesSetTheCameraAndGroundStopsTheDrive()
	{
		LoadLocomotiveLevel();
		foreach (string tag in new[] { "fpOnly", "notFpOnly", "Ground" })
		{
			// Triggers go at z -10 (fpOnly), -20 (notFpOnly) and -30 (Ground), and the locomotive
			// is moved onto each in turn.
			Add<BoxCollider>(0, 0.5f, tag == "fpOnly" ? -10 : tag == "Ground" ? -30 : -20, tag).isTrigger = true;
		}
		loco.transform.position = new Vector3(0, 0.5f, -10);
		Frames(1);
		Assert.True(loco.cc.fpOnly);
		loco.transform.position = new Vector3(0, 0.5f, -20);
		Frames(1);
		Assert.False(loco.cc.fpOnly);
		Assert.False(loco.gameIsFinish);
		loco.transform.position = new Vector3(0, 0.5f, -30);
		Frames(1);
		// Ground ends the drive but leaves the menu in Normal; reaching the level's own finish at
		// z 50 is what sets Win.
		Assert.True(loco.gameIsFinish);
		Assert.Equal(NGameMenu.NGameMenuState.Normal, NGameMenu.Instance.State);
		loco.gameIsFinish = false;
		loco.transform.position = new Vector3(0, 0.5f, 50);
		Frames(1);
		Assert.True(loco.gameIsFinish);
		Assert.Equal(NGameMenu.NGameMenuState.Win, NGameMenu.Instance.State);
	}

	[Fact]
	public void ControlsSetTheDriveAndTheCameraOrbitsOrSitsInTheCab()
	{
		LoadLocomotiveLevel();
		CameraController cc = loco.cc;
		// Each tap at a fixed screen point is followed by one frame; the assert after it shows
		// which control was hit.
		Tap(160, 255);
		Assert.Equal(1, loco.maxSpeedMult);
		Tap(1120, 400);
		Assert.InRange(loco.brake, 0.45f, 0.52f);
		Tap(300, 100);
		Tap(150, 100);
		Assert.True(loco.boost && loco.revers);
		Tap(300, 100);
		Assert.False(loco.boost);

		// A dragging touch orbits the camera, which stays 10 units from its target and ends at
		// pitch 80 and yaw 25.
		Input.AddTouch(640, 600, 10, -100);
		Frames(1);
		Assert.Equal(10, Vector3.Distance(cc.transform.position, cc.tp.position), 3);
		Assert.Equal(80, cc.transform.eulerAngles.x, 2);
		Assert.Equal(25, cc.transform.eulerAngles.y, 2);

		Tap(1230, 220);
		Assert.False(cc.loco.enabled);
		Assert.True(cc.kabina.enabled);
		loco.rigidbody.velocity = new Vector3(0, 0, 10);
		// In the cab the camera stays on the cab point even while the locomotive moves for ten
		// frames.
		Frames(10);
		Assert.Equal(cc.fp.position, cc.transform.position);
		Tap(1230, 220);
		Assert.True(cc.loco.enabled);
		Assert.False(cc.kabina.enabled);

		// With fpOnly set, the same button can only put the camera in the cab.
		cc.fpOnly = true;
		Frames(1);
		Tap(1230, 220);
		Assert.False(cc.loco.enabled);
		Assert.Equal(cc.fp.position, cc.transform.position);
	}

	[Fact]
	public void SwitchFlipsOnThePlayerOrItsButtonAndFlipsBack()
	{
		LoadLocomotiveLevel();
		Arrow arrow = Find<Arrow>();
		Quaternion switchPose = arrow.transform.rotation, signPose = arrow.arrow.rotation;
		loco.transform.position = arrow.transform.position;
		Frames(1);
		// Reaching the switch flips it once: collider1 turns off, collider2 turns on and the
		// switch turns to yaw 315.
		Assert.True(arrow.switched);
		Assert.False(arrow.collider1.enabled);
		Assert.True(arrow.collider2.enabled);
		Assert.Equal(315, arrow.transform.eulerAngles.y, 2);
		// Tapping the switch's button flips it back and restores both the switch pose and the sign
		// pose.
		Tap(1195, 275);
		Assert.False(arrow.switched);
		Assert.True(arrow.collider1.enabled);
		Assert.False(arrow.collider2.enabled);
		AssertSamePose(switchPose, arrow.transform.rotation);
		AssertSamePose(signPose, arrow.arrow.rotation);
	}

	[Fact]
	public void TriggersTurnOtherCollidersOffAndOn()
	{
		BoxCollider other = Add<BoxCollider>(0, 0, 50);
		// The control trigger turns its other collider off while a Player-tagged body is inside,
		// and back on when the body leaves.
		ColliderControll control = Add<BoxCollider>(0, 0, 0).gameObject.AddComponent<ColliderControll>();
		control.GetComponent<Collider>().isTrigger = true;
		control.other = other;
		GroundColController disabler = Add<BoxCollider>(20, 0, 0).gameObject.AddComponent<GroundColController>();
		disabler.GetComponent<Collider>().isTrigger = true;
		disabler.isDisabler = true;
		disabler.GroundCol = Add<BoxCollider>(0, 0, 80);
		BoxCollider body = Add<BoxCollider>(0, 0, 0, "Player");
		Frames(1);
		Assert.False(other.enabled);
		body.transform.position = new Vector3(20, 0, 0);
		Frames(1);
		Assert.True(other.enabled);
		Assert.False(disabler.GroundCol.enabled);
		disabler.isDisabler = false;
		// x 10 lies outside both default one-unit triggers, so the body leaves the disabler and
		// enters it again, firing its enter now that isDisabler is false.
		body.transform.position = new Vector3(10, 0, 0);
		Frames(1);
		body.transform.position = new Vector3(20, 0, 0);
		Frames(1);
		Assert.True(disabler.GroundCol.enabled);
	}
}
