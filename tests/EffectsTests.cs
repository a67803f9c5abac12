using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds small scenes of engine objects, runs frames of the frame loop, and checks what the game's
/// camera, effect, mover, collector, walker and arc scripts did. Each test adds components through
/// the base class helpers and sets their public fields. It then runs frames, some with a time step
/// as the second argument, and asserts positions, angles, GUI draws, colours, tags, counts or log
/// lines. Motion that only approaches its goal is checked with a tolerance.
/// </summary>
public class EffectsTests : EngineTest
{
	/// <summary>
	/// Passes when the distance between the two points is under the tolerance, so the tolerance is
	/// a radius. The message prints two decimals, so a failing pair can look equal.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void FollowersTrackTheirTargets()
	{
		Transform target = new GameObject("target").transform;
		// Euler(0, 90, 0) turns forward (0, 0, 1) into (1, 0, 0), so the target faces +x.
		target.rotation = Quaternion.Euler(0, 90, 0);
		SmoothFollow follow = Add<SmoothFollow>();
		follow.Target = target;
		// The 2D follower starts at z -7 and is expected to end at (10, 5, -7): x and y reach the
		// target at (10, 5, 3), while z keeps its own value.
		SmoothFollow2D follow2D = Add<SmoothFollow2D>(0, 0, -7);
		follow2D.target = Add<Rigidbody>(10, 5, 3).transform;
		follow2D.damperX = follow2D.damperY = 0.1f;
		MenuCamera menuCamera = Add<MenuCamera>();
		menuCamera.pointsUp = new[] { Add<Rigidbody>(3, 0, 0).transform, Add<Rigidbody>(0, 0, 100).transform };
		Frames(1);
		// The test expects one frame to move the menu camera 0.2 along x toward the first point at
		// (3, 0, 0).
		Near(new Vector3(0.2f, 0, 0), menuCamera.transform.position);
		Frames(1);
		Assert.True(menuCamera.transform.position.z > 0.1f);
		// The camera is placed 2 short of the second point; two frames must leave z under 98.1, so
		// it may not pass far beyond.
		menuCamera.transform.position = new Vector3(0, 0, 98);
		Frames(2);
		Assert.True(menuCamera.transform.position.z < 98.1f);
		Frames(300);
		// (-10, 5, 0) is 10 behind the target, against its +x facing, and 5 above it; 300 frames
		// give the damped motion time to settle within 0.05.
		Near(new Vector3(-10, 5, 0), follow.transform.position, 0.05f);
		Near((target.position - follow.transform.position).normalized, follow.transform.forward);
		Near(new Vector3(10, 5, -7), follow2D.transform.position);
	}

	[Fact]
	public void ShakeTiltsBothWaysThenStopsLevel()
	{
		CameraRotator shaker = Add<CameraRotator>();
		shaker.Speed = 100;
		shaker.Rotate();
		float min = 0, max = 0;
		for (int i = 0; i < 400; i++)
		{
			Frames(1, 0.005f);
			float z = shaker.transform.eulerAngles.z;
			// eulerAngles gives 0..360, so values above 180 are shifted to negatives; 359 becomes
			// -1 and min and max read as a signed tilt.
			z = z > 180 ? z - 360 : z;
			min = System.Math.Min(min, z);
			max = System.Math.Max(max, z);
		}
		Quaternion end = shaker.transform.rotation;
		Frames(10, 0.005f);
		Assert.True(min <= -2 && max >= 2);
		// Quaternion does not override Equals, so this compares all four fields exactly; the
		// rotation must not change at all once the shake has ended.
		Assert.Equal(end, shaker.transform.rotation);
		Assert.True(shaker.transform.eulerAngles.z < 0.6f || shaker.transform.eulerAngles.z > 359.4f);
		Assert.Contains("vibrate", Debug.Lines);
	}

	[Fact]
	public void DialTextsAndBackingDrawWhatTheyHold()
	{
		Rotate dial = Add<Rotate>();
		dial.mainRect = new Rect(100, 100, 50, 50);
		dial.maxAngle = 90;
		dial.currentValue = 0.5f;
		TextBlinker blinker = Add<TextBlinker>();
		blinker.Style = new GUIStyle();
		blinker.Speed = 2;
		blinker.Text = "Go";
		GUIText scores = Add<GUIText>(0, 0, 0);
		scores.gameObject.AddComponent<ScoresTextScript>().Scores = 5;
		scores.GetComponent<ScoresTextScript>().Speed = 10;
		scores.GetComponent<ScoresTextScript>().Lifetime = 0.1f;
		GameObject copy = new GameObject("copy");
		copy.transform.parent = scores.transform;
		copy.AddComponent<ScoresTextScript>();
		GUIText minus = Add<ScoresTextScript>().guiText;
		minus.GetComponent<ScoresTextScript>().Scores = -3;
		GUIText back = Add<GUIText>();
		back.text = "Hi";
		back.fontSize = 20;
		new GameObject("shadow").transform.parent = back.transform;
		back.transform.GetChild(0).gameObject.AddComponent<GUIText>();
		back.gameObject.AddComponent<BackTextMaker>();
		Frames(1);
		Matrix4x4 m = GUI.drawn[1].matrix;
		// maxAngle 90 at currentValue 0.5 gives 45 degrees, whose cosine and sine are both about
		// 0.7071.
		Assert.Equal(0.7071f, m.m00, 3);
		Assert.Equal(0.7071f, m.m10, 3);
		// The rect's centre (125, 125) must map to x 125, so the rotation is about the dial's
		// centre and not the screen origin.
		Assert.Equal(125, m.m00 * 125 + m.m01 * 125 + m.m03, 3);
		Assert.Equal("Go", GUI.drawn[2].text);
		// Scores 5 shows as "+5" and -3 as "-3"; the child copy with no Scores set of its own is
		// also expected to show "+5".
		Assert.Equal(new[] { "+5", "+5", "-3" }, new[] { scores.text, copy.GetComponent<GUIText>().text, minus.text });
		// 0.2 is the rise expected from one frame at Speed 10.
		Assert.Equal(0.2f, scores.transform.position.y, 3);
		// The backing maker is expected to copy text, font size and a black colour into the
		// child's GUIText.
		Assert.Equal(new object[] { "Hi", 20, Color.black }, new object[] { back.transform.GetChild(0).guiText.text, back.transform.GetChild(0).guiText.fontSize, back.transform.GetChild(0).guiText.color });
		dial.currentValue = 2;
		Frames(30);
		Assert.Single(GUI.drawn);
		// Object converts to bool, which is false once the object is destroyed.
		Assert.False(blinker);
		Assert.False(scores);
		Assert.True(minus);
	}

	[Fact]
	public void MoversTurnSlideFadeScrollAndExpire()
	{
		RotatorScript rotator = Add<RotatorScript>();
		rotator.Speed = 90;
		RotateAroundScript orbiter = Add<RotateAroundScript>(1, 0, 0);
		orbiter.RotatePoint = rotator.transform;
		orbiter.Speed = 90;
		LoadingIndicator indicator = Add<LoadingIndicator>();
		indicator.speed = 90;
		Doors doors = Add<Doors>();
		doors.axis = Vector3.right;
		doors.state = 0.5f;
		doors.left = new GameObject("left").transform;
		doors.right = new GameObject("right").transform;
		doors.right.position = new Vector3(1, 0, 0);
		Light light = Add<Light>();
		light.color = Color.black;
		light.gameObject.AddComponent<LightController>().toWhite = true;
		WaterSimpleScript water = Add<MeshRenderer>().gameObject.AddComponent<WaterSimpleScript>();
		water.offestValue = new Vector2(0.1f, 0);
		Add<LifetimeDestroyer>().LifeTime = 0.5f;
		Add<Light>().gameObject.AddComponent<TurnOffShadows>();
		GameObject button = new GameObject("button");
		button.transform.localScale = new Vector3(2, 2, 2);
		ButtonEventControl control = button.AddComponent<ButtonEventControl>();
		control.pressedScale = Vector3.one;
		Frames(1, 0.5f);
		Frames(1, 0.5f);
		// Two frames of 0.5 s at 90 degrees a second give the expected 90.
		Assert.Equal(90, rotator.transform.eulerAngles.y, 2);
		// Turning (1, 0, 0) by 90 degrees about the up axis through the origin gives (0, 0, -1).
		Near(new Vector3(0, 0, -1), orbiter.transform.position);
		Assert.Equal(90, indicator.transform.eulerAngles.z, 2);
		// With state 0.5 along the x axis, each door is expected half a unit out from where it
		// started: left from 0 to -0.5, right from 1 to 1.5.
		Near(new Vector3(-0.5f, 0, 0), doors.left.position);
		Near(new Vector3(1.5f, 0, 0), doors.right.position);
		Assert.Equal(0.75f, light.color.g, 3);
		Assert.Equal(0.2f, water.renderer.material.mainTextureOffset.x, 3);
		// After 1 s the destroyer with LifeTime 0.5 is still found; it is expected gone only after
		// the third frame.
		Assert.Single(Object.FindObjectsOfType<LifetimeDestroyer>());
		Frames(1, 0.5f);
		Assert.Empty(Object.FindObjectsOfType<LifetimeDestroyer>());
		Assert.Equal(LightShadows.None, Find<TurnOffShadows>().light.shadows);
		light.GetComponent<LightController>().toWhite = false;
		Frames(1, 0.5f);
		Assert.Equal(0.4375f, light.color.g, 3);
		// OnPress must set the pressed scale and OnRelease bring back the scale the button had
		// before, here (2, 2, 2).
		control.OnPress();
		Assert.Equal(Vector3.one, button.transform.localScale);
		control.OnRelease();
		Assert.Equal(new Vector3(2, 2, 2), button.transform.localScale);
	}

	[Fact]
	public void CollectorCountsTaggedObjectsAndTakesThoseItHits()
	{
		Add<BoxCollider>(5, 0, 0, "Coin");
		Add<BoxCollider>(10, 0, 0, "Coin");
		BoxCollider rock = Add<BoxCollider>(-5, 0, 0, "Rock");
		Collectioner collector = Add<Rigidbody>().gameObject.AddComponent<Collectioner>();
		collector.gameObject.AddComponent<BoxCollider>();
		collector.ObjectTag = "Coin";
		collector.Explosion = new GameObject("Explosion");
		collector.Explosion.transform.position = new Vector3(0, 100, 0);
		Frames(1);
		// Only the two Coin objects count; the Rock is left out.
		Assert.Equal(2, collector.TotalCount);
		collector.transform.position = new Vector3(5, 0, 0);
		Frames(1);
		// Moving the collector on to the rock must neither take it nor raise the count again, so
		// CurrentCount stays 1.
		collector.transform.position = new Vector3(-5, 0, 0);
		Frames(1);
		Assert.Equal(1, collector.CurrentCount);
		Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));
		Assert.True(rock);
		// The explosion copy must be placed where the coin was taken, not where the Explosion
		// original stood at y 100.
		Near(new Vector3(5, 0, 0), Object.FindObjectsOfType<Transform>().Single(t => t.name == "Explosion(Clone)").position);
	}

	[Fact]
	public void WalkerPicksTargetsInItsBoxAndTheCharacterWalksThere()
	{
		RandomWalker walker = Add<RandomWalker>();
		walker.size = new Vector3(5, 0, 5);
		walker.delay = 1;
		walker.target = new GameObject("target").transform;
		GameObject character = new GameObject("character");
		character.transform.parent = walker.transform;
		character.AddComponent<AICharacterControl>();
		Frames(1);
		Vector3 first = walker.target.position;
		// size (5, 0, 5) bounds each axis by its half-size range, so x and z stay within ±5 and y
		// is 0.
		Assert.True(Mathf.Abs(first.x) <= 5 && Mathf.Abs(first.z) <= 5 && first.y == 0);
		Frames(20);
		// Max with 0 allows a target closer than 0.5 to the start; the character must then be at
		// it.
		Assert.True(Vector3.Distance(character.transform.position, first) <= System.Math.Max(0, first.magnitude - 0.5f));
		Frames(40);
		// Further frames are expected to pass the one-second delay, so a new target is picked.
		Assert.NotEqual(first, walker.target.position);
	}

	[Fact]
	public void ArcPreviewFollowsTheTargetAndHides()
	{
		// Six level names make index 5 a valid level for LoadLevel below.
		Engine.Levels = new[] { "0", "1", "2", "3", "4", "5" };
		GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		SplineMove arc = Add<SplineMove>();
		arc.target = Add<Rigidbody>(10, 0, 0).transform;
		arc.displayPreview = true;
		arc.spherePrefab = sphere;
		arc.SpheresCount = 10;
		Frames(1);
		// With the target at (10, 0, 0), the middle control point is expected halfway along x and
		// 5 up.
		Assert.Equal(new Vector3(5, 5, 0), arc.curve.b);
		// Clones of the prefab, named "Sphere" after its PrimitiveType, carry the "(Clone)"
		// suffix.
		Transform[] spheres = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Sphere(Clone)").ToArray();
		Assert.Equal(10, spheres.Length);
		arc.ShowPreview();
		arc.target.position = new Vector3(20, 0, 0);
		Frames(1);
		Near(new Vector3(10, 5, 0), spheres[5].position);
		arc.HidePreview();
		// Hiding parks every preview sphere at x -9999 rather than destroying it.
		Assert.All(spheres, s => Assert.Equal(-9999, s.position.x));

		Engine.LayOut = level => { GameObject.CreatePrimitive(PrimitiveType.Sphere).AddComponent<SplineMove>().spherePrefab = sphere; };
		// Marks the prefab's root to be kept, so the spherePrefab set by the layout still refers
		// to a live object after the load.
		Object.DontDestroyOnLoad(sphere);
		Application.LoadLevel(5);
		Frames(1);
		// The SplineMove laid out for level 5 is expected to use 40 spheres.
		Assert.Equal(40, Find<SplineMove>().SpheresCount);
	}
}
