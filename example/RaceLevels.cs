/*
 * Builds the race level and the three result screens. Positions come from Track, which maps an
 * angle to a point on a circle of radius 200 around trackcentre; the waypoints, the destination,
 * the start line and the spawn slots all derive from it. Racetrack creates the race's controllers
 * and wires their fields to one another, while PlayerBike, OpponentBike and ActionBiker build the
 * bike prefabs. The first two share BikeBody's bike, model, rider and body hierarchy and add their
 * own controls on top.
 */
using System;
using UnityEngine;

public static partial class Levels
{
	/// <summary>The track is a circle of waypoints; the start line is at its bottom and the bikes ride toward +x.</summary>
	static readonly Vector3 trackcentre = new Vector3(-617.5874f, -1.652232f, 228f);
	/// <summary>
	/// The radius, in world units, of the circle that every track point lies on.
	/// </summary>
	const float trackradius = 200f;

	static Vector3 Track(float degrees)
	{
		float a = degrees * Mathf.Deg2Rad;
		// Angles run from the bottom of the circle toward +x: Track(0) is centre + (0, 0, -200) =
		// (-617.5874, -1.652232, 28), and Track(90) is centre + (200, 0, 0).
		return trackcentre + new Vector3((float)Math.Sin(a), 0, -(float)Math.Cos(a)) * trackradius;
	}

	/// <summary>Slot 0 is the front of the grid; every slot is nearest to the first waypoint.</summary>
	public static Vector3 SlotPosition(int slot)
	{
		// Slots step 10 units back along x from 20 ahead of the start line, and odd slots sit 4
		// units over in z; slot 3, for example, is Track(0) + (-10, 0, 4) = (-627.5874, -1.652232,
		// 32).
		return Track(0) + new Vector3(20 - 10 * slot, 0, slot % 2 * 4);
	}

	static void Racetrack()
	{
		// SceneManager wakes first and puts the race's parts to sleep until the race starts.
		SceneManager scene = Add<SceneManager>("scenemanager", null, "scenemanager");
		GameObject waypoints = Obj("waypoints");
		waypoints.transform.position = trackcentre;
		// There are 24 waypoints, 15 degrees apart; waypoint0 lies on the start line and waypoint6
		// is at 90 degrees, where the destination is. Their positions are world positions, set
		// after parenting.
		for (int i = 0; i < 24; i++) Obj("waypoint" + i, waypoints).transform.position = Track(i * 15);
		GameObject destination = Obj("destination");
		// The destination lies a quarter of the way round the circle, at the same point as
		// waypoint6.
		destination.transform.position = Track(90);
		GameObject startline = Obj("startline", null, "startline");
		startline.transform.position = Track(0);

		GameObject camera = Obj("maincamera", null, "MainCamera");
		camera.AddComponent<AudioSource>();
		camera.AddComponent<MotionBlur>();
		// The main camera starts out following the start line.
		camera.AddComponent<CamSmoothFollow>().target = startline.transform;
		GameObject mapcamera = Obj("mapcamera");
		// The map camera's target is the waypoints parent, which sits at the track centre.
		mapcamera.AddComponent<MotorCamera>().target = waypoints.transform;
		mapcamera.AddComponent<MapCameraFollow>();

		GameObject hud = Obj("hud");
		GameObject dashboard = Obj("dashboard");
		// The dashboard labels carry tags, so scripts can find them by tag rather than through a
		// field.
		Label("carspeed", "", dashboard, "carspeedlabel");
		Label("gear", "", dashboard, "gearlabel");
		Obj("needle", dashboard, "needle");

		GameObject racemanager = Obj("racemanager", null, "racemanager");
		RaceManager manager = racemanager.AddComponent<RaceManager>();
		// One lap for five riders: the player and four opponents.
		manager.totalLaps = 1;
		manager.totalPlayers = 5;
		RaceInitliazer init = racemanager.AddComponent<RaceInitliazer>();
		init.destination = destination;
		init.playerbikes = new GameObject[5];
		init.opponentbikes = new GameObject[4];
		init.spawnPositions = new Transform[5];
		GameObject marker = Obj("mapmarker");
		// This one marker prefab is shared by all four opponents through motor.marker.
		Engine.Prefab(marker);
		for (int i = 0; i < 5; i++)
		{
			init.playerbikes[i] = PlayerBike(i);
			// Opponents are numbered 1 to 4, so opponentbikes[0] is obj1v1.
			if (i < 4) init.opponentbikes[i] = OpponentBike(i + 1, waypoints, marker);
			init.spawnPositions[i] = Obj("slot" + i).transform;
			// Spawn slot i is an empty object placed at SlotPosition(i).
			init.spawnPositions[i].position = SlotPosition(i);
		}
		HudController hudcontroller = racemanager.AddComponent<HudController>();
		hudcontroller.position = Label("position", "", hud);
		hudcontroller.totalplayers = Label("totalplayers", "", hud);
		// currentlap starts with the text 0, while the other HUD labels start empty.
		hudcontroller.currentlap = Label("currentlap", "0", hud);
		hudcontroller.totallaps = Label("totallaps", "", hud);
		hudcontroller.laptime = Label("laptime", "", hud);
		hudcontroller.labelspeed = Label("speed", "", hud);
		hudcontroller.eliminationtimer = Label("eliminationtimer", "", hud);
		hudcontroller.playereliminated = Label("playereliminated", "", hud);
		// The nitrometer is a UISlider, but the field takes its GameObject.
		hudcontroller.nitrometer = Add<UISlider>("nitrometer", hud).gameObject;
		hudcontroller.needle = Obj("hudneedle", hud);
		hudcontroller.wrongwaysprite = Label("wrongway", "WRONG WAY", hud);

		GameObject input = Obj("inputcontroller");
		input.AddComponent<InputController>();
		GameObject lights = Obj("startlightcontroller", null, "startlightcontroller");
		lights.AddComponent<AudioSource>();
		// The countdown labels 1, 2, 3 and GO are children of lights, while the four tutorial
		// labels are children of hud.
		StartLightController light = lights.AddComponent<StartLightController>();
		light.inputcontroller = input;
		light.one = Label("one", "1", lights);
		light.two = Label("two", "2", lights);
		light.three = Label("three", "3", lights);
		light.go = Label("go", "GO", lights);
		light.tilttute = Label("tilttute", "Tilt to steer", hud);
		light.braketute = Label("braketute", "Touch lower left to brake", hud);
		light.nitrotute = Label("nitrotute", "Hold nitro to boost", hud);
		light.resettute = Label("resettute", "Reset when you fall", hud);
		// Clip gives each sound a bare clip that has only a name.
		light.one23 = Clip<AudioClip>("one23");
		light.gosound = Clip<AudioClip>("gosound");
		GameObject fader = Obj("scenefader");
		fader.AddComponent<GUITexture>();
		SceneFadeInOut fade = fader.AddComponent<SceneFadeInOut>();
		fade.startlight = lights;
		fade.racemanager = racemanager;
		fade.hud = hud;

		scene.actionbikers = new GameObject[5];
		for (int i = 0; i < 5; i++) scene.actionbikers[i] = ActionBiker(i);
		scene.racemanager = racemanager;
		scene.inputcontroller = input;
		scene.startlightcontroller = lights;
		scene.sceneFader = fader;
		scene.mapcamera = mapcamera;
		// The skip-animation button is handed to the StartPoint on the start line.
		startline.AddComponent<StartPoint>().skipanimationui = Button("skipanimation");

		BikeResetHandler reset = Add<BikeResetHandler>("bikeresethandler", null, "bikeresethandler");
		// The reset handler and the wrong-direction handler both get the same waypoints and
		// destination.
		reset.waypointstransform = waypoints;
		reset.destination = destination;
		WrongDirectionHandler wrongdirection = Add<WrongDirectionHandler>("wrongdirectionhandler", null, "wrongdirectionhandler");
		wrongdirection.waypointstransform = waypoints;
		wrongdirection.destination = destination;
		PauseResumeHandler pause = Add<PauseResumeHandler>("pauseresumehandler", null, "pauseresumehandler");
		pause.pausebutton = Button("pausegame");
		// The pause menu object holds the resume and exit buttons as its children.
		pause.pauseresumecenter = Obj("pausemenu");
		Button("resumegame", pause.pauseresumecenter);
		Button("exitmainmenu", pause.pauseresumecenter);
		Buttons("nitro", "reset");

		GameObject finishline = Obj("finishline");
		finishline.AddComponent<FinishLine>();
		// wrongline carries a second FinishLine component of its own, and FinishLineEnabler is
		// given only the finishline object.
		Add<FinishLine>("wrongline");
		Add<FinishLineEnabler>("finishlineenabler").finishline = finishline;
		Add<SpeedDecreaser>("slowzone");
		Add<NitroBottle>("nitrobottle").gameObject.AddComponent<NitroxSpin>();
	}

	/// <summary>The player's bike: its name starts with P, a collider two levels down for the nitro bottle and one three levels down for the lines.</summary>
	static GameObject PlayerBike(int n)
	{
		GameObject rider;
		// The playerbike tag is the one Host.Enter looks for first.
		GameObject bike = BikeBody("Playerbike" + n, "playerbike", out rider);
		// rider's parent is model, so the chassis capsule sits at bike/model/chassis, next to the
		// rider, and is also stored as bikecollider.
		CapsuleCollider chassis = Obj("chassis", rider.transform.parent.gameObject).AddComponent<CapsuleCollider>();
		BikerControl control = bike.AddComponent<BikerControl>();
		control.bikerbody = rider.transform;
		control.biketransform = bike.transform;
		control.steerpoint = Obj("steerpoint", bike).transform;
		// The steer point sits one unit behind the bike on local z, and the mirror's RearLookAt
		// aims at it.
		control.steerpoint.localPosition = new Vector3(0, 0, -1);
		control.frontwheel = Obj("frontwheel", bike);
		control.backwheel = Obj("backwheel", bike);
		// Wheel marks both wheel colliders as grounded, so MotorControl's groundHit is true from
		// its first Update; Host's Colliders skips WheelColliders, so a trigger entered by this
		// bike is given only its capsules.
		control.frontWheelcollider = Wheel("frontwheelcollider", bike);
		control.backWheelcollider = Wheel("backwheelcollider", bike);
		control.automatic = true;
		control.brakelight = Obj("brakelight", bike);
		control.switchGear = Obj("gearbox", bike).AddComponent<AudioSource>();
		control.particleaccel = Obj("accelparticle", bike);
		control.particledrive = Obj("driveparticle", bike);
		control.nametext = Obj("nametext", bike);
		control.nametext.AddComponent<TextMesh>();
		control.bikecollider = chassis;
		control.bikelights = new[] { Obj("headlight", bike) };
		control.nitrosparticle = new[] { Obj("nitroflame", bike) };
		control.mapmarker = Obj("mapmarker", bike).transform;
		bike.AddComponent<BikerRaceProperties>().playertype = BikerRaceProperties.Type.player;
		// MotorControl's Start reads BikerControl's two wheel collider objects, which are set by
		// this point.
		bike.AddComponent<MotorControl>();
		bike.AddComponent<MotorGUI>();
		MotorAnimation animation = bike.AddComponent<MotorAnimation>();
		animation.player = rider.transform;
		animation.animations = new MotorAnimation.Animations { stand = Clip<AnimationClip>("stand"), ride = Clip<AnimationClip>("ride"),
			right = Clip<AnimationClip>("right"), left = Clip<AnimationClip>("left"), back = Clip<AnimationClip>("back"), jump = Clip<AnimationClip>("jump") };
		GameObject exhaust = Obj("exhaust", bike);
		exhaust.AddComponent<Renderer>();
		Pop pop = exhaust.AddComponent<Pop>();
		pop.StartAnimation = true;
		pop.AnimationSpeed = 0.1f;
		GameObject mirror = Obj("mirror", bike);
		mirror.transform.localPosition = new Vector3(0.3f, 1, 0.5f);
		mirror.AddComponent<RearLookAt>().target = control.steerpoint;
		Engine.Prefab(bike);
		return bike;
	}

	/// <summary>A computer biker, named objNv1 for its helmet N on the results.</summary>
	static GameObject OpponentBike(int n, GameObject waypoints, GameObject marker)
	{
		GameObject rider;
		// Opponent n is named obj plus n plus v1; n = 2, for example, gives obj2v1.
		GameObject bike = BikeBody("obj" + n + "v1", "opponentbike", out rider);
		SteerBehaviour steer = bike.AddComponent<SteerBehaviour>();
		steer.waypointstransform = waypoints;
		bike.AddComponent<BikerRaceProperties>().playertype = BikerRaceProperties.Type.opponent;
		OpponentBikerControl control = bike.AddComponent<OpponentBikerControl>();
		control.biketransform = bike.transform;
		control.steerpoint = Obj("steerpoint", bike).transform;
		control.frontwheel = Obj("frontwheel", bike);
		control.backwheel = Obj("backwheel", bike);
		control.frontWheelcollider = Wheel("frontwheelcollider", bike);
		control.backWheelcollider = Wheel("backwheelcollider", bike);
		control.automatic = true;
		control.switchGear = Obj("gearbox", bike).AddComponent<AudioSource>();
		control.mapmarker = Obj("mapmarker", bike).transform;
		control.nametext = Obj("nametext", bike);
		control.nametext.AddComponent<TextMesh>();
		OpponentMotorControl motor = bike.AddComponent<OpponentMotorControl>();
		// The motor shares the control's wheel transforms and its gearbox AudioSource instead of
		// having its own.
		motor.wheelFront = control.frontwheel.transform;
		motor.wheelBack = control.backwheel.transform;
		motor.axleFront = Obj("frontaxle", bike).transform;
		motor.axlelBack = Obj("backaxle", bike).transform;
		// The opponent's brake light carries a Light component, whereas the player's is a bare
		// object.
		motor.brakeLights = new[] { Obj("brakelight", bike).AddComponent<Light>() };
		motor.switchGear = control.switchGear;
		motor.marker = marker;
		motor.wheelDrive = OpponentMotorControl.JWheelDrive.Back;
		OpponentMotorAnimation animation = bike.AddComponent<OpponentMotorAnimation>();
		animation.player = rider.transform;
		animation.animations = new OpponentMotorAnimation.Animations { stand = Clip<AnimationClip>("stand"), ride = Clip<AnimationClip>("ride"),
			right = Clip<AnimationClip>("right"), left = Clip<AnimationClip>("left"), back = Clip<AnimationClip>("back"), jump = Clip<AnimationClip>("jump") };
		Engine.Prefab(bike);
		return bike;
	}

	/// <summary>The rider of the intro ride and of the race's end; its collider crosses the start line.</summary>
	static GameObject ActionBiker(int n)
	{
		// The actionbiker tag is Host.Enter's fallback when no playerbike exists, and the capsule
		// on this root object is the collider that Enter reports.
		GameObject biker = Obj("Actionbiker" + n, null, "actionbiker");
		biker.AddComponent<Rigidbody>();
		biker.AddComponent<AudioSource>();
		biker.AddComponent<Animator>();
		biker.AddComponent<CapsuleCollider>();
		BikerActionControl action = biker.AddComponent<BikerActionControl>();
		action.particledrift = Obj("driftparticle", biker);
		action.particledrive = Obj("driveparticle", biker);
		action.headlights = new[] { Obj("headlightleft", biker), Obj("headlightright", biker) };
		action.acceleratesound = Clip<AudioClip>("accelerate");
		action.drivesound = Clip<AudioClip>("drive");
		Engine.Prefab(biker);
		return biker;
	}

	/// <summary>A bike with its motor and its animated model; the rider's collider is three levels down.</summary>
	static GameObject BikeBody(string name, string tag, out GameObject rider)
	{
		GameObject bike = Obj(name, null, tag);
		// Every bike gets a Rigidbody with a mass of 50.
		bike.AddComponent<Rigidbody>().mass = 50;
		bike.AddComponent<AudioSource>();
		bike.AddComponent<Bike>();
		GameObject model = Obj("model", bike);
		model.AddComponent<Animator>();
		rider = Obj("rider", model);
		rider.AddComponent<Animation>();
		// The body capsule lies three levels down, at bike/model/rider/body.
		Obj("body", rider).AddComponent<CapsuleCollider>();
		return bike;
	}

	/// <summary>A wheel collider on the ground.</summary>
	static GameObject Wheel(string name, GameObject bike)
	{
		GameObject wheel = Obj(name, bike);
		// The grounded flag is set once here, when the wheel is created.
		wheel.AddComponent<WheelCollider>().isGrounded = true;
		return wheel;
	}

	static T Clip<T>(string name) where T : UnityEngine.Object, new()
	{
		// The object is made only through new and given just a name, as in
		// Clip<AudioClip>("gosound").
		return new T { name = name };
	}

	static void ResultOffline()
	{
		GameObject controller = Obj("resultcontroller", null, "resultcontroller");
		controller.AddComponent<AudioSource>();
		ResultScreenController result = controller.AddComponent<ResultScreenController>();
		result.names = new GameObject[5];
		result.playershelmets = new GameObject[5];
		result.helmets = new GameObject[5];
		result.youhelmets = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			result.names[i] = Label("place" + (i + 1));
			result.names[i].transform.position = new Vector3(0, -70 * i, 0);
			// The elimination results fill the names from the end: helmet slot i stands beside name 5-i.
			result.playershelmets[i] = Add<UISprite>("helmetslot" + (i + 1)).gameObject;
			// For i = 0, helmetslot1 is placed at y -280, on the row of place5; for i = 4,
			// helmetslot5 is at y 0, beside place1.
			result.playershelmets[i].transform.position = new Vector3(-50, -70 * (4 - i), 0);
			result.helmets[i] = Add<UISprite>("helmet" + (i + 1)).gameObject;
			// The yourhelmet objects are numbered from 0, while the place, helmetslot and helmet
			// objects are numbered from 1.
			result.youhelmets[i] = Add<UISprite>("yourhelmet" + i).gameObject;
		}
		result.moneylabelobj = Label("money");
		// The offline result screen gets a GCM handler but no admob object, since Build skips
		// admob for this level.
		Add<ResultOfflineGCMHandler>("gcm");
		Buttons("restart");
	}

	static void ResultOnline()
	{
		// The challenge result screen uses this same tag, so a lookup by
		// onlineresultscreencontroller finds whichever result screen is loaded.
		GameObject controller = Obj("onlineresult", null, "onlineresultscreencontroller");
		controller.AddComponent<AudioSource>();
		OnlineResultScreenController result = controller.AddComponent<OnlineResultScreenController>();
		result.playername = Label("playername");
		result.opponentname = Label("opponentname");
		result.playertime = Label("playertime");
		result.opponenttime = Label("opponenttime");
		// Each of these crown, win and lose fields holds a UILabel with a fixed word.
		result.mcrown = Label("playercrown", "Crown");
		result.ocrown = Label("opponentcrown", "Crown");
		result.playerwinsprite = Label("playerwin", "Win");
		result.playerlooseprite = Label("playerlose", "Lose");
		result.opponentwinsprite = Label("opponentwin", "Win");
		result.opponentloosesprite = Label("opponentlose", "Lose");
		Buttons("restart");
	}

	static void ResultChallenge()
	{
		GameObject controller = Obj("challengeresult", null, "onlineresultscreencontroller");
		controller.AddComponent<AudioSource>();
		ChallengeResultController result = controller.AddComponent<ChallengeResultController>();
		result.playername = Label("playername");
		result.playertime = Label("playertime");
		result.challengetext = Label("challengetext");
		Buttons("restart");
	}
}
