/*
 * Drives trains along the routes of level 2 and checks speed, route following and route
 * preparation, plus the cab camera switch. The player train is reached through
 * TrainController.player and steered by writing its controls' vertical input. Its follower moves
 * it along the current route's points and picks the linked route to take at the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RouteTrainTests : EngineTest
{
	[Fact]
	public void PlayerTrainReachesThrottledSpeedAndOthersCopyIt()
	{
		Application.LoadLevel(2);
		TrainController train = TrainController.player;
		train.maxSpeed = 10;
		train.acceleration = 50;
		train.controls.vertical = 2;
		// The copy is built inactive so its follower fields are set before activation runs its
		// start logic; Unity delays Awake for components added to an inactive object until it
		// becomes active.
		GameObject other = new GameObject("Other");
		other.SetActive(false);
		other.AddComponent<Rigidbody>();
		TrainController copy = other.AddComponent<TrainController>();
		copy.follower = other.AddComponent<RouteFollower>();
		copy.follower.currentRoute = train.follower.currentRoute;
		copy.follower.target = train.follower.target;
		other.SetActive(true);
		Frames(10);
		// A throttle of 2 still stops at maxSpeed 10: 10 m/s × 3.6 = 36.00 km/h.
		Assert.Equal("36.00\nkm/h", train.speedometer.text);
		Assert.True(train.transform.position.z > 1);
		Assert.Equal(0, train.transform.position.y, 3);
		Assert.Equal(10, copy.maxSpeed);
		// The copy takes on the player's maxSpeed and speed.
		Assert.Equal(10, copy.speed);
	}

	[Fact]
	public void SlowingTrainDropsTwiceTheEasedStep()
	{
		Application.LoadLevel(2);
		TrainController train = TrainController.player;
		train.acceleration = 5;
		train.speed = 10;
		Frames(1);
		// From speed 10, one frame gives 28.80 km/h, which is 8 m/s, a drop of 2.
		Assert.Equal("28.80\nkm/h", train.speedometer.text);
	}

	[Fact]
	public void FollowerTakesTheRouteLinkedForItsDirectionOnce()
	{
		Application.LoadLevel(2);
		RouteFollower follower = TrainController.player.follower;
		Route main = follower.currentRoute;
		follower.direction = RouteDirection.Right;
		TrainController.player.controls.vertical = 1;
		// Drives until the route changes, giving up after 1000 frames.
		for (int i = 0; i < 1000 && follower.currentRoute == main; i++)
		{
			Frames(1);
		}
		Assert.Equal("Route Right", follower.currentRoute.name);
		Assert.Equal(follower.currentRoute.points[0], follower.currentPoint);
		// The direction is reset to Unknown after use, so the turn is taken only once.
		Assert.Equal(RouteDirection.Unknown, follower.direction);
	}

	[Fact]
	public void FollowerWithNoLinkForItsDirectionLosesTheLevel()
	{
		Application.LoadLevel(2);
		TrainController.player.controls.vertical = 1;
		// Runs until the menu leaves Normal, for at most 1000 frames; having no link ends the
		// level in a loss.
		for (int i = 0; i < 1000 && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal; i++)
		{
			Frames(1);
		}
		Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
	}

	[Fact]
	public void RoutePointsAreSortedRenamedAndSmoothedOnStart()
	{
		Route route = Add<Route>();
		foreach (float z in new float[] { 0, 3, 1, 4, 2 })
		{
			new GameObject("p").transform.parent = route.transform;
			// Points go in out of z order; only the one at z 2 sits off the axis, at x 0.5.
			route.transform.GetChild(route.transform.childCount - 1).position = new Vector3(z == 2 ? 0.5f : 0, 0, z);
		}
		route.GetPoints();
		route.SortPoints();
		Assert.Equal(new float[] { 0, 1, 2, 3, 4 }, route.points.Select(p => p.position.z));
		Assert.Equal(new[] { "0", "1", "2", "3", "4" }, route.points.Select(p => p.name));
		Transform second = route.points[1];
		route.smoothOnStart = true;
		Frames(1);
		// Smoothing inserts one point between each pair, so 5 points become 9, renamed 0 to 8, and
		// the old second point moves to index 2.
		Assert.Equal(9, route.points.Count);
		Assert.Equal("8", route.points[8].name);
		Assert.Same(second, route.points[2]);
		Assert.Equal(new Vector3(-0.015625f, 0, 0.75f), route.points[1].position);
	}

	[Fact]
	public void CabSwitchWaitsForTheClickAndExplicitViewsCancelIt()
	{
		Application.LoadLevel(2);
		TrainUserControls controls = TrainController.player.controls;
		controls.vertical = 0.7f;
		controls.SwitchCamera();
		Frames(10);
		// The lever animator gets the throttle as SpeedLevel, and the camera animator gets the
		// Click trigger.
		Assert.Equal(0.7f, controls.richagAnim.floats["SpeedLevel"]);
		Assert.Equal(new[] { "Click" }, controls.camAnim.triggers);
		// After 10 frames the switch is still pending; by frame 30 the cab view is on, and its
		// button and the train mesh are hidden.
		Assert.False(controls.camInside.gameObject.activeSelf);
		Frames(20);
		Assert.True(controls.camInside.gameObject.activeSelf);
		Assert.False(controls.camOutside.gameObject.activeSelf);
		Assert.False(controls.cameraGUIButton.activeSelf);
		Assert.True(controls.camKabina.activeSelf);
		Assert.False(controls.trainMesh.activeSelf);
		controls.SwitchCamera();
		// A switch followed at once by GoInside keeps the inside view.
		controls.GoInside();
		Frames(50);
		Assert.True(controls.camInside.gameObject.activeSelf);
		controls.canSwitchCamera = false;
		// With canSwitchCamera false, a switch request leaves the view as it is.
		controls.SwitchCamera();
		Frames(50);
		Assert.True(controls.camInside.gameObject.activeSelf);
	}
}
