// The levels as their scene files would hold them, laid out in code with the game's own classes.
using UnityEngine;

public static class Levels
{
	public static void LayOut(string level)
	{
		if (level == "menu") Menu();
		if (level == "level1") LocomotiveLevel();
		if (level == "level2") RouteLevel();
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Box<T>(string name, float x, float y, float z, Vector3 size, bool trigger, string tag = "Untagged") where T : Collider
	{
		GameObject go = Obj(name, null, x, y, z);
		go.tag = tag;
		T box = go.AddComponent<T>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void Menu()
	{
		Obj("Menu").AddComponent<NMenu>();
		Obj("Music").AddComponent<MusicPlayer>();
		Obj("Analytics").AddComponent<AMAnalytics.EventManager>();
		MenuCamera cam = Obj("Menu Camera", null, 0, 10, -20).AddComponent<MenuCamera>();
		cam.gameObject.AddComponent<Camera>();
		cam.pointsUp = new[] { Obj("Point 1", null, 30, 10, 0).transform, Obj("Point 2", null, 0, 10, 30).transform, Obj("Point 3", null, -30, 10, 0).transform };
		cam.pointsDown = new Transform[0];
		Obj("Title").AddComponent<LocalizedUILabel>().text = "[Play] [Exit]";
	}

	/// <summary>A UI root with the level menu beside the widgets; its buttons and labels sit in TemplateWidget.</summary>
	static void LevelUI()
	{
		GameObject root = Obj("UI Root");
		UIRoot uiRoot = root.AddComponent<UIRoot>();
		UIWidget template = Obj("TemplateWidget", root).AddComponent<UIWidget>();
		UIWidget user = Obj("UserWidget", root).AddComponent<UIWidget>();
		UIWidget banner = Obj("BannerWidget", root).AddComponent<UIWidget>();
		GameObject widget = template.gameObject;
		NGameMenu m = Obj("Level Menu", root).AddComponent<NGameMenu>();
		m.gameObject.AddComponent<CustomCode.CustomResourcesManager>();
		BannerSetup bs = m.gameObject.AddComponent<BannerSetup>();
		bs.menuWidget = template;
		bs.bannerWidget = banner;
		bs.userWidget = user;
		bs.uiRoot = uiRoot;
		m.pauseButton = Obj("PauseButton", widget).AddComponent<UISprite>().gameObject;
		m.menuButton = Obj("MenuButton", widget).AddComponent<UISprite>().gameObject;
		m.restartButton = Obj("RestartButton", widget).AddComponent<UISprite>().gameObject;
		m.playBackButton = Obj("PlayBackButton", widget).AddComponent<UISprite>().gameObject;
		m.nextLevelButton = Obj("NextLevelButton", widget).AddComponent<UISprite>().gameObject;
		m.buttonBGSprite = Obj("ButtonBG", widget).AddComponent<UISprite>().gameObject;
		m.loadingLabel = Label(widget, "LoadingLabel", "[Loading]");
		m.winLabel = Label(widget, "WinLabel", "[Win]");
		m.lossLabel = Label(widget, "LossLabel", "[Loss]");
		m.loadingIndicator = Obj("LoadingIndicator", widget).AddComponent<LoadingIndicator>().gameObject;
		m.loadingIndicator.GetComponent<LoadingIndicator>().speed = 180;
		m.controlWidget = Obj("ControlWidget", widget);
		m.notifyWidget = Obj("NotifyWidget", widget);
	}

	static GameObject Label(GameObject parent, string name, string keys)
	{
		LocalizedUILabel label = Obj(name, parent).AddComponent<LocalizedUILabel>();
		label.text = keys;
		return label.gameObject;
	}

	/// <summary>A locomotive heading along +z past a track switch to the finish.</summary>
	static void LocomotiveLevel()
	{
		GameObject loco = Obj("Locomotive", null, 0, 0.5f, 0);
		loco.tag = "Player";
		// The model's up axis points along the track.
		loco.transform.rotation = Quaternion.Euler(90, 0, 0);
		loco.AddComponent<Rigidbody>().mass = 1000;
		loco.AddComponent<BoxCollider>();
		MeshRenderer locoMesh = loco.AddComponent<MeshRenderer>();
		GameObject wagon = Obj("Wagon", loco, 0, -3, 0);
		wagon.AddComponent<Rigidbody>();
		MeshRenderer cab = Obj("Cab", loco).AddComponent<MeshRenderer>();
		cab.enabled = false;
		GameObject sound = Obj("Engine Sound", loco);
		AudioSource source = sound.AddComponent<AudioSource>();
		source.loop = true;
		source.Play();
		sound.AddComponent<CustomAudioSource>();

		Locomotive l = loco.AddComponent<Locomotive>();
		l.maxSpeed = 20;
		l.maxAccel = 1500;
		l.accelIncrease = 300;
		l.brake = 1;
		l.wagons = new[] { wagon.transform };
		GroundControl ground = loco.AddComponent<GroundControl>();
		ground.loc = l;
		ground.CenterOfMass = loco.transform;

		CameraController cc = Obj("Main Camera", null, 0, 5, -10).AddComponent<CameraController>();
		// The camera rides with the locomotive, so the cab view stays at the cab.
		cc.transform.parent = loco.transform;
		cc.gameObject.AddComponent<Camera>();
		cc.tp = loco.transform;
		cc.fp = Obj("Cab View", loco, 0, 0.5f, 0).transform;
		cc.loco = locoMesh;
		cc.kabina = cab;
		cc.locomotive = l;
		cc.switchCameraButtonTexture = new Texture2D();
		cc.sliderAccel = new GUIStyle(); cc.thumbAccel = new GUIStyle();
		cc.sliderBrake = new GUIStyle(); cc.thumbBrake = new GUIStyle();
		cc.textStyle = new GUIStyle();
		cc.boostEnabled = new GUIStyle(); cc.boostDisabled = new GUIStyle();
		cc.reversEnabled = new GUIStyle(); cc.reversDisabled = new GUIStyle();
		l.cc = cc;

		Arrow arrow = Box<BoxCollider>("Switch", 0, 0.5f, 25, new Vector3(4, 4, 2), true).gameObject.AddComponent<Arrow>();
		arrow.arrow = Obj("Switch Sign", arrow.gameObject, 2, 1, 0).transform;
		arrow.collider1 = Box<BoxCollider>("Track Straight", 0, -1, 40, new Vector3(2, 1, 20), false);
		arrow.collider2 = Box<BoxCollider>("Track Side", 3, -1, 40, new Vector3(2, 1, 20), false);
		arrow.collider2.enabled = false;
		arrow.switchArrowButtonTexture1 = new Texture2D();
		arrow.switchArrowButtonTexture2 = new Texture2D();
		Box<BoxCollider>("Finish", 0, 0.5f, 50, new Vector3(4, 4, 2), true, "Finish");
		LevelUI();
	}

	static Route MakeRoute(string name, int count, float x0, float z0, float dx, float dz)
	{
		Route route = Obj(name).AddComponent<Route>();
		route.routes = new Route.RoutesList();
		for (int i = 0; i < count; i++)
		{
			Obj(i.ToString(), route.gameObject, x0 + dx * i, 0, z0 + dz * i);
		}
		route.GetPoints();
		return route;
	}

	/// <summary>A route train on a main line that splits at a junction into a left and a right line.</summary>
	static void RouteLevel()
	{
		Route main = MakeRoute("Route Main", 6, 0, 10, 0, 10);
		Route left = MakeRoute("Route Left", 20, -3, 70, -3, 10);
		Route right = MakeRoute("Route Right", 20, 3, 70, 3, 10);
		main.routes.items = new[] {
			new Route.RoutesDefenition { direction = RouteDirection.Left, route = left },
			new Route.RoutesDefenition { direction = RouteDirection.Right, route = right } };

		GameObject train = Obj("Train");
		train.tag = "Player";
		train.AddComponent<Rigidbody>();
		RouteFollower follower = train.AddComponent<RouteFollower>();
		follower.currentRoute = main;
		follower.target = Obj("Train Target", null, 0, 0, 10).transform;
		TrainUserControls controls = train.AddComponent<TrainUserControls>();
		controls.richagAnim = Obj("Lever", train).AddComponent<Animator>();
		controls.camAnim = Obj("Cab Animation", train).AddComponent<Animator>();
		controls.camInside = Obj("Inside Camera", train).AddComponent<Camera>();
		controls.camInside.gameObject.SetActive(false);
		controls.camOutside = Obj("Outside Camera", train, 0, 5, -10).AddComponent<Camera>();
		controls.cameraGUIButton = Obj("Camera Button", train);
		controls.camKabina = Obj("Cab", train);
		controls.camKabina.SetActive(false);
		controls.trainMesh = Obj("Train Mesh", train);
		controls.canSwitchCamera = true;

		TrainController tc = train.AddComponent<TrainController>();
		tc.isPlayer = true;
		tc.follower = follower;
		tc.controls = controls;
		tc.maxSpeed = 15;
		tc.acceleration = 1;
		tc.speedometer = Obj("Speedometer", train).AddComponent<TextMesh>();
		LevelUI();
	}
}
