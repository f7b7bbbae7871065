/*
 * Each test boots a fresh Game, drives it to racetrack1 through Game's menu clicks, and then
 * advances engine time with "wait". It checks components, PlayerPrefs, the loaded level and the
 * screen printed by "show". Timings are traced from ToRace, which leaves the start lights 9.5 s to
 * run, so a 10 s wait lands just after the start. Wheels keep whatever rpm and ground contact a
 * test sets, so tests set these directly to produce engine revs, drive torque and animation
 * changes. Several tests boot a second game partway through, and Game resets the shared static
 * flags for it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void TheRiderCrossingTheStartLineStartsTheRace()
	{
		var game = new Game().ToMenu();
		// Without skipanimation the intro ride plays, and the camera follows the action biker
		// until the start line is entered.
		game.Play("click offline", "click race", "wait 0.2");
		GameObject rider = GameObject.FindGameObjectWithTag("actionbiker");
		Assert.Same(rider.transform, Game.Find<CamSmoothFollow>("maincamera").target);
		game.Play("enter startline");
		// Crossing the start line hides the rider and the skip button, and places the player in
		// slot 3 with four opponents created around it.
		Assert.False(rider.activeInHierarchy);
		Assert.Null(GameObject.Find("skipanimation"));
		Assert.Equal(Levels.SlotPosition(3), Game.Player.transform.position);
		Assert.Equal(new[] { "obj1v1(Clone)", "obj2v1(Clone)", "obj3v1(Clone)", "obj4v1(Clone)" },
			GameObject.FindGameObjectsWithTag("opponentbike").Select(o => o.name));

		GUITexture fade = Game.Find<GUITexture>("scenefader");
		game.Play("wait 2");
		// Two seconds after the start line, the screen is still mostly dark and fading toward
		// clear, and the HUD is not up yet.
		Assert.True(fade.color.a > 0.8f && Game.Find<SceneFadeInOut>("scenefader").fadetoclear);
		Assert.Null(GameObject.Find("position"));
		string screen = game.Play("wait 1.9", "show");
		Assert.False(fade.enabled);
		// At 3.9 s the fade is off and the HUD shows fourth of five, on lap 0 of one.
		Assert.Contains("position: 4\n  totalplayers: /5\n  currentlap: 0\n  totallaps: /1", screen);
		AudioSource lights = Game.Find<AudioSource>("startlightcontroller");
		// From 5.4 s the lights count one per second: one, two, three, then GO at 8.4 s. The
		// light's clip switches to the go sound at GO.
		Assert.Contains("one: 1", game.Play("wait 1.5", "show"));
		Assert.Equal("one23", lights.clip.name);
		Assert.Contains("two: 2", game.Play("wait 1", "show"));
		Assert.Contains("three: 3", game.Play("wait 1", "show"));
		Assert.Contains("go: GO", game.Play("wait 1", "show"));
		Assert.Equal("gosound", lights.clip.name);
		// At GO the bikes are still held. One second later the GO label is gone, the race manager
		// has started, and the player and every opponent may ride.
		Assert.False(Game.Player.GetComponent<BikerControl>().getStartRace());
		game.Play("wait 1");
		Assert.Null(GameObject.Find("go"));
		Assert.True(RaceManager.isgamestart);
		Assert.True(Game.Player.GetComponent<BikerControl>().getStartRace());
		Assert.All(GameObject.FindGameObjectsWithTag("opponentbike"), o => Assert.True(o.GetComponent<OpponentBikerControl>().getStartRace()));

		// With first position bought, the player starts in the front slot.
		new Game().ToMenu().ToRace("firstposition");
		// Slot 0 is the front of the grid; without the upgrade the player starts in slot 3.
		Assert.Equal(Levels.SlotPosition(0), Game.Player.transform.position);
	}

	[Fact]
	public void TheRiderSteersBrakesBoostsAndResets()
	{
		// The phone held at a tilt when the race starts is level.
		var game = new Game().ToMenu();
		// The tilt read when the race starts is taken as level. So 0.3 before the race counts as
		// zero steer, and 0.6 later steers by the 0.3 difference, giving a negative currentsteer
		// and a new heading.
		game.Play("tilt 0.3");
		game.ToRace("engineupgrade", "nitroupgrade").Play("wait 10");
		GameObject player = Game.Player;
		BikerControl control = player.GetComponent<BikerControl>();
		// This torque is the value expected with the engine upgrade. The nitro upgrade starts the
		// meter full at 1.
		Assert.Equal(110f, player.GetComponent<Bike>().torque, 3);
		Assert.Contains("slider nitrometer: 1", game.Play("show"));

		float heading = player.transform.eulerAngles.y;
		Assert.Equal(0f, control.currentsteer, 3);
		game.Play("tilt 0.6", "wait 0.5");
		Assert.NotEqual(heading, player.transform.eulerAngles.y, 1);
		Assert.True(control.currentsteer < -0.1f);

		WheelCollider wheel = control.backWheelcollider.GetComponent<WheelCollider>();
		// A touch at x 100 brakes: the back wheel gets the biker's brakeTorque and the brake light
		// turns on. Lifting sets the wheel's brake torque back to 1 and turns the light off.
		game.Play("tilt 0.3", "touch 100 100", "wait 0.1");
		Assert.True(control.brakelight.activeInHierarchy);
		Assert.Equal(control.brakeTorque, wheel.brakeTorque);
		game.Play("lift", "wait 0.1");
		Assert.False(control.brakelight.activeInHierarchy);
		Assert.Equal(1f, wheel.brakeTorque);
		// A touch at x 700 does not brake.
		game.Play("touch 700 100", "wait 0.1");
		Assert.False(control.brakelight.activeInHierarchy);

		Assert.Equal(0f, player.GetComponent<MotorControl>().speed);
		// Half a second of nitro takes the speed from 0 to above 100 and drains the meter from 1
		// to 0.8. Releasing nitro turns the nitro particles off.
		string screen = game.Play("press nitro", "wait 0.5", "show");
		Assert.True(player.GetComponent<MotorControl>().speed > 100);
		Assert.True(control.nitrosparticle[0].activeInHierarchy);
		Assert.Contains("slider nitrometer: 0.8", screen);
		game.Play("release nitro", "wait 0.1");
		Assert.False(control.nitrosparticle[0].activeInHierarchy);

		player.transform.position += new Vector3(-10, 0, 30);
		Vector3 waypoint = GameObject.Find("waypoint0").transform.position, next = GameObject.Find("waypoint1").transform.position;
		float height = player.transform.position.y;
		// Reset ignores where the bike stands. It moves the bike to waypoint0's x and z, 2 units
		// above its height before the reset, and turns it to face directly away from waypoint1.
		game.Play("click reset");
		Assert.True(Vector3.Distance(new Vector3(waypoint.x, height + 2, waypoint.z), player.transform.position) < 0.001f);
		Assert.True(Vector3.Distance(-(next - waypoint).normalized, player.transform.forward) < 0.001f);
	}

	[Fact]
	public void OpponentsAreNamedSteerToTheirWaypointsAndSlowDownInTheSlowZone()
	{
		var game = new Game().ToMenu().ToRace();
		game.Play("wait 10");
		GameObject[] opponents = GameObject.FindGameObjectsWithTag("opponentbike");
		// The four opponents are named in tag order, and the first one also shows its name on its
		// TextMesh.
		Assert.Equal(new[] { "Franklin", "Dudley", "Reuben", "Michel" }, opponents.Select(o => o.GetComponent<BikerRaceProperties>().bikername));
		Assert.Equal("Franklin", opponents[0].GetComponent<OpponentBikerControl>().nametext.GetComponent<TextMesh>().text);

		// The next waypoint lies ahead and to the right of Franklin, who leans into it.
		OpponentBikerControl franklin = opponents[0].GetComponent<OpponentBikerControl>();
		float steer = opponents[0].GetComponent<SteerBehaviour>().inputsteer;
		Assert.InRange(steer, 0.1f, 0.3f);
		// The applied steer is larger than the steer input, but it stays below six times that
		// input.
		Assert.InRange(franklin.currentsteer, 0.5f, steer * 6);

		// Steering that hard throttles at 0.02/steer, so a wheel at 1000 rpm gets no drive;
		// in the slow zone the throttle is 0.3 and it does.
		WheelCollider wheel = franklin.backWheelcollider.GetComponent<WheelCollider>();
		wheel.rpm = 1000;
		franklin.frontWheelcollider.GetComponent<WheelCollider>().rpm = 1000;
		game.Play("wait 1");
		Assert.Equal(0f, wheel.motorTorque);
		Collider body = opponents[0].GetComponentInChildren<CapsuleCollider>();
		// The slow zone is triggered by sending its trigger messages with the opponent's capsule
		// collider, in place of a collision.
		GameObject.Find("slowzone").SendMessage("OnTriggerEnter", body);
		game.Play("wait 1");
		// Inside the zone the speed flag is set and the wheel gets drive again, negative here.
		// Leaving the zone returns it to no drive.
		Assert.True(franklin.speeddecrease);
		Assert.True(wheel.motorTorque < 0);
		GameObject.Find("slowzone").SendMessage("OnTriggerExit", body);
		game.Play("wait 1");
		Assert.Equal(0f, wheel.motorTorque);
	}

	[Fact]
	public void TheHudFollowsTheStandingsAndTheWrongWay()
	{
		var game = new Game().ToMenu().ToRace("nitroupgrade");
		string screen = game.Play("wait 10", "press nitro", "wait 1", "release nitro", "show");
		MotorControl motor = Game.Player.GetComponent<MotorControl>();
		Assert.Contains("position: 4", screen);
		Assert.Contains("laptime: 00:00:01", screen);
		// The HUD speed is half the motor speed, cut to an integer: a motor speed of 57.9 shows
		// 28.
		Assert.Contains("speed: " + (int)(motor.speed / 2) + "\n", screen);
		Game.Player.GetComponent<BikerControl>().backWheelcollider.GetComponent<WheelCollider>().rpm = 300;
		game.Play("wait 1");
		// The needle angle is -motorRPM / 25, held between -260 and 0, plus 28, wrapped into 0 to
		// 360. At 1000 rpm that is -40 + 28 = -12, which reads as 348.
		Assert.Equal(Mathf.Repeat(Mathf.Clamp(-motor.motorRPM / 25, -260, 0) + 28, 360), GameObject.Find("hudneedle").transform.eulerAngles.z, 1);
		Assert.Null(GameObject.Find("wrongway"));

		// Ridden on to the fifth waypoint, the player has the least distance left.
		Game.Player.transform.position = GameObject.Find("waypoint5").transform.position;
		// At waypoint5 the player has the least distance left, so the player ranks first within
		// 0.1 s.
		Assert.Contains("position: 1", game.Play("wait 0.1", "show"));

		// Ridden back from the third waypoint to the second: after 12 s of HUD the sign shows.
		Game.Player.transform.position = GameObject.Find("waypoint2").transform.position;
		game.Play("wait 0.1");
		Game.Player.transform.position = GameObject.Find("waypoint1").transform.position;
		screen = game.Play("wait 0.1", "show");
		// Riding from a later waypoint back to an earlier one shows "-" for the position and
		// brings up the wrong-way sign.
		Assert.Contains("position: -", screen);
		Assert.Contains("wrongway: WRONG WAY", screen);

		// Laps count in an elimination race, which does not end on them.
		game = new Game().ToElimination().ToRace();
		game.Play("wait 10");
		// The finish line stays inactive until its enabler is entered, so entering it first finds
		// no active object.
		Assert.Contains("no active object finishline", game.Play("enter finishline"));
		screen = game.Play("enter finishlineenabler", "enter finishline", "wait 0.1", "show");
		// The counted lap puts the player first, and the elimination race keeps going.
		Assert.Contains("position: 1", screen);
		Assert.Contains("currentlap: 1", screen);
		// After the wrong line, the next finish crossing leaves the lap at 1. A second pass
		// through both lines raises it to 2.
		Assert.Contains("currentlap: 1", game.Play("enter wrongline", "enter finishline", "show"));
		Assert.Contains("currentlap: 2", game.Play("enter wrongline", "enter finishline", "show"));
	}

	[Fact]
	public void ThePlayersLastLapEndsTheRaceWithTheActionBiker()
	{
		var game = new Game().ToMenu().ToRace("nitroupgrade");
		game.Play("wait 10", "press nitro", "wait 0.5");
		GameObject player = Game.Player;
		Vector3 place = player.transform.position;
		game.Play("enter finishlineenabler", "enter finishline");
		GameObject actionbiker = GameObject.FindGameObjectWithTag("actionbiker");
		// The finishing player is hidden and the action biker appears at the same spot. It plays
		// its end animation and sound, and the camera switches to it.
		Assert.False(player.activeInHierarchy);
		Assert.Equal(place, actionbiker.transform.position);
		Assert.True(actionbiker.GetComponent<Animator>().GetBool("GameEnd"));
		Assert.True(actionbiker.GetComponent<AudioSource>().isPlaying);
		Assert.Same(actionbiker.transform, Game.Find<CamSmoothFollow>("maincamera").target);
		// The saved lap time is the ride from GO to the finish, here about 1 s.
		Assert.InRange(PlayerPrefs.GetFloat("LapTime"), 1f, 1.2f);

		// These two prefs decide which result scene loads after the race.
		PlayerPrefs.SetInt("gameplay", 1);
		PlayerPrefs.SetInt("ischallenge", 1);
		// The result scene loads between 4.9 and 5.1 s after the finish.
		game.Play("wait 4.9");
		Assert.Equal("racetrack1", Application.loadedLevelName);
		game.Play("wait 0.2");
		Assert.Equal("resultchallenge", Application.loadedLevelName);
	}

	[Fact]
	public void EliminationPutsTheLastBikerOutEveryTwentySeconds()
	{
		var game = new Game().ToElimination().ToRace();
		string screen = game.Play("wait 10", "show");
		// Just after the start the elimination timer reads 19 sec.
		Assert.Contains("eliminationtimer: 19 sec", screen);
		screen = game.Play("wait 19.5", "show");
		// At 29.5 s the last-placed opponent is out, the field drops to four, and the timer starts
		// over.
		Assert.Contains("playereliminated: Player Michel Eliminated", screen);
		Assert.Contains("totalplayers: /4", screen);
		Assert.Contains("eliminationtimer: 19 sec", screen);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("opponentbike").Length);
		GameObject player = Game.Player;
		// The player, who started in slot 3, is now last and goes out at the next mark, 49.5 s.
		// The action biker replaces the player's bike, and the offline result loads 5 s later.
		Assert.Contains("playereliminated: You got Eliminated", game.Play("wait 20", "show"));
		Assert.False(player.activeInHierarchy);
		Assert.True(GameObject.FindGameObjectWithTag("actionbiker").activeInHierarchy);
		game.Play("wait 5.1");
		Assert.Equal("resultoffline", Application.loadedLevelName);

		// Bought to the front, the player outlasts the other four and the race ends with one left.
		game = new Game().ToElimination().ToRace("firstposition");
		player = Game.Player;
		// From the front, the player outlasts the eliminations near 29.5, 49.5 and 69.5 s, so two
		// riders remain at 89 s. The last opponent goes out by 89.6 s, which ends the race and
		// hides the player's bike.
		Assert.Contains("totalplayers: /2", game.Play("wait 89", "show"));
		Assert.True(player.activeInHierarchy);
		Assert.Contains("playereliminated: Player Franklin Eliminated", game.Play("wait 0.6", "show"));
		Assert.False(player.activeInHierarchy);
	}

	[Fact]
	public void PauseStopsTimeResumeRestoresAndExitLeavesTheRace()
	{
		var game = new Game().ToMenu().ToRace();
		game.Play("wait 10");
		AudioSource music = Game.Find<AudioSource>("maincamera");
		string screen = game.Play("click pausegame", "show");
		// Pausing stops time, mutes the music and saves sound as 0. The lap time does not grow
		// during the 2 s wait.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, music.volume);
		Assert.Contains("sound=0", screen);
		Assert.Null(GameObject.Find("pausegame"));
		Assert.Contains("laptime: 00:00:00", game.Play("wait 2", "show"));
		screen = game.Play("click resumegame", "show");
		Assert.Equal(1f, Time.timeScale);
		// Resuming restores time and the music at volume 0.5, and saves sound as 1.
		Assert.Equal(0.5f, music.volume);
		Assert.Contains("sound=1", screen);
		Assert.Null(GameObject.Find("resumegame"));

		game.Play("click pausegame", "click exitmainmenu");
		// Exiting from the pause menu loads the menu, removes the race manager, and resets time
		// scale and the sound pref to 1.
		Assert.Equal("menuscene", Application.loadedLevelName);
		Assert.Null(GameObject.FindGameObjectWithTag("racemanager"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
	}

	[Fact]
	public void OfflineResultsPayByPlaceAndRestartWithoutTheRaceManager()
	{
		var game = new Game().ToMenu().ToRace("firstposition");
		game.Play("wait 10", "enter finishlineenabler", "enter finishline");
		string screen = game.Play("wait 5.1", "show");
		// From the front slot with a 1 s lap, the player places first, the opponents follow in
		// grid order, and the screen shows $11000.
		Assert.Contains("place1: Rider\n  place2: Franklin\n  place3: Dudley\n  place4: Reuben\n  place5: Michel", screen);
		Assert.Contains("money: $11000", screen);
		game.Play("click restart");
		// Restart goes back to the intro, and the race manager does not carry over.
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Null(GameObject.FindGameObjectWithTag("racemanager"));

		// An elimination race lists its standings, winner first, and pays the player's place.
		game = new Game().ToElimination().ToRace();
		screen = game.Play("wait 55", "show");
		// By 55 s the player, out at 49.5 s, has reached the result. Survivors are listed first,
		// then eliminated riders with the latest out highest. Fourth place pays $10200.
		Assert.Contains("place1: Franklin\n  place2: Dudley\n  place3: Reuben\n  place4: Rider\n  place5: Michel", screen);
		Assert.Contains("money: $10200", screen);
		// Each helmet is placed on the row of its rider's place.
		Assert.Equal(GameObject.Find("place4").transform.position.y, GameObject.Find("yourhelmet0").transform.position.y);
		Assert.Equal(GameObject.Find("place5").transform.position.y, GameObject.Find("helmet4").transform.position.y);
		Assert.Equal(GameObject.Find("place1").transform.position.y, GameObject.Find("helmet1").transform.position.y);
	}

	[Fact]
	public void DisplaysAndEffectsFollowTheBikesAndTheirRiders()
	{
		var game = new Game();
		// Sending onClick to the alias input prints a line containing "ad".
		Assert.Contains("ad", game.Play("send introcontroller introcontroller", "send aliasinput onClick"));
		game.ToMenu().Play("click garage", "wait 0.2");
		Transform garagebike = GameObject.Find("bike0").transform;
		float turned = garagebike.eulerAngles.y;
		game.Play("wait 1");
		// The garage bike turns 10 degrees each second.
		Assert.Equal(turned + 10, garagebike.eulerAngles.y, 2);

		// The intro ride: the rider's states light its headlights, drive it and move the camera.
		game.Play("click back", "click offline", "click nitroupgrade", "click race", "wait 0.2");
		GameObject rider = GameObject.FindGameObjectWithTag("actionbiker");
		BikerActionControl action = rider.GetComponent<BikerActionControl>();
		CamSmoothFollow camera = Game.Find<CamSmoothFollow>("maincamera");
		Assert.False(action.headlights[0].activeInHierarchy);
		// Playing animator states on the action biker fires their effects. StartEngine turns on
		// the headlights. Drive moves the bike 20 units in one second, turns on the drive
		// particles, and keeps the camera within 10.
		game.Play("play " + rider.name + " RaceStartAction.StartEngine");
		Assert.True(action.headlights[0].activeInHierarchy);
		Vector3 start = rider.transform.position;
		game.Play("play " + rider.name + " RaceStartAction.Drive", "wait 1");
		Assert.Equal(20f, Vector3.Distance(start, rider.transform.position), 0);
		Assert.True(action.particledrive.activeInHierarchy);
		Assert.True(Vector3.Distance(camera.transform.position, rider.transform.position) < 10);
		// Drift360 swaps the drive particles for drift particles and sets the camera's target
		// distance to 8.
		game.Play("play " + rider.name + " RaceStartAction.Drift360");
		Assert.True(action.particledrift.activeInHierarchy && !action.particledrive.activeInHierarchy);
		Assert.Equal(8f, camera.targetdistance);

		game.Play("enter startline", "wait 10");
		GameObject player = Game.Player;
		MotorControl motor = player.GetComponent<MotorControl>();
		Animation clip = player.GetComponentInChildren<Animation>();
		// Standing still, the bike shows 0 km/hr in neutral, and the player and an opponent both
		// play the stand clip.
		Assert.Contains("carspeed: 0 km/hr\n  gear: N", game.Play("show"));
		Assert.True(clip.IsPlaying("stand"));
		Assert.True(GameObject.FindGameObjectWithTag("opponentbike").GetComponentInChildren<Animation>().IsPlaying("stand"));
		string screen = game.Play("press nitro", "wait 0.2", "release nitro", "show");
		// After 0.2 s of nitro the bike is in first gear and the ride clip plays. The shown speed
		// is the motor speed cut to an integer.
		Assert.Contains("carspeed: " + (int)motor.speed + " km/hr\n  gear: 1", screen);
		Assert.True(clip.IsPlaying("ride"));
		game.Play("tilt 0.2", "wait 0.1");
		Assert.True(clip.IsPlaying("right"));
		// With both wheels in the air, tilting the other way keeps the right clip. Once the back
		// wheel touches down again, the left clip plays.
		player.GetComponent<BikerControl>().frontWheelcollider.GetComponent<WheelCollider>().isGrounded = false;
		player.GetComponent<BikerControl>().backWheelcollider.GetComponent<WheelCollider>().isGrounded = false;
		game.Play("wait 0.1", "tilt -0.2", "wait 0.1");
		Assert.True(clip.IsPlaying("right"));
		player.GetComponent<BikerControl>().backWheelcollider.GetComponent<WheelCollider>().isGrounded = true;
		game.Play("wait 0.1");
		Assert.True(clip.IsPlaying("left"));

		player.GetComponent<BikerControl>().backWheelcollider.GetComponent<WheelCollider>().rpm = 300;
		game.Play("tilt 0", "wait 2");
		// The needle angle is -motorRPM / 20, wrapped into 0 to 360, so 600 rpm gives -30, which
		// reads as 330. With the back wheel at 300 rpm, the engine passes 500 rpm within 2 s.
		Assert.Equal(Mathf.Repeat(-motor.motorRPM / 20, 360), GameObject.Find("needle").transform.eulerAngles.z, 1);
		Assert.True(motor.motorRPM > 500);

		Assert.True(motor.nitrolevel < 99);
		// Touching a nitro bottle refills the partly used meter to 1.
		Assert.Contains("slider nitrometer: 1", game.Play("enter nitrobottle", "show"));
		Transform bottle = GameObject.Find("nitrobottle").transform;
		float spin = bottle.eulerAngles.z;
		game.Play("wait 0.02");
		// The bottle turns 4 degrees every 0.02 s.
		Assert.Equal(Mathf.Repeat(spin + 4, 360), bottle.eulerAngles.z, 2);

		Material exhaust = player.GetComponentInChildren<Renderer>().material;
		float offset = exhaust.mainTextureOffset.x;
		game.Play("wait 0.5");
		// The exhaust texture scrolls at least 0.5 over 0.5 s.
		Assert.True(exhaust.mainTextureOffset.x >= offset + 0.5f);
		RearLookAt mirror = player.GetComponentInChildren<RearLookAt>();
		Vector3 look = Quaternion.LookRotation(mirror.transform.localPosition - mirror.target.localPosition) * Vector3.forward;
		// The mirror faces along the line from its target to itself.
		Assert.True(Vector3.Distance(look, mirror.transform.localRotation * Vector3.forward) < 0.001f);
		Assert.Same(player.GetComponent<BikerControl>().bikerbody, camera.target);
		// The camera follows the biker's body, staying 5 to 10 units away and above it.
		Assert.InRange(Vector3.Distance(camera.transform.position, camera.target.position), 5, 10);
		Assert.True(camera.transform.position.y > camera.target.position.y);

		Transform map = GameObject.Find("mapcamera").transform;
		// The map camera sits 5 units above the waypoints' root, pulled back 5 units against its
		// own view direction.
		Vector3 above = GameObject.Find("waypoints").transform.position + new Vector3(0, 5, 0) + map.rotation * -Vector3.forward * 5;
		Assert.True(Vector3.Distance(above, map.position) < 0.001f);
	}

	[Fact]
	public void TheComputerMotorMakesItsWheelsSteersShiftsAndLightsItsBrakes()
	{
		var game = new Game().ToMenu().ToRace();
		game.Play("wait 0.1");
		GameObject franklin = GameObject.FindGameObjectsWithTag("opponentbike")[0];
		OpponentMotorControl motor = franklin.GetComponent<OpponentMotorControl>();
		// The opponent's two wheel colliders are children named WheelCollider. Its front wheel
		// object carries none itself.
		WheelCollider[] wheels = GameObject.FindObjectsOfType<WheelCollider>().Where(w => w.name == "WheelCollider" && w.transform.parent == franklin.transform).ToArray();
		Assert.Equal(2, wheels.Length);
		Assert.Null(motor.wheelFront.GetComponent<WheelCollider>());
		Transform marker = GameObject.FindObjectsOfType<Transform>().First(t => t.name == "mapmarker(Clone)");
		// The opponent's map marker sits at the bike's x and z, at height 200.
		Assert.True(Vector3.Distance(new Vector3(franklin.transform.position.x, 200, franklin.transform.position.z), marker.position) < 0.001f);

		game.Play("wait 1");
		// After 1 s the motor's steer equals the steering input. At low speed the brake lights
		// glow above 7 and the bike stays in first gear.
		Assert.Equal(franklin.GetComponent<SteerBehaviour>().inputsteer, motor.steer);
		Assert.True(motor.brakeLights[0].intensity > 7);
		Assert.Equal(1, motor.currentGear);
		// With both wheels at 400 rpm, the engine passes 2000 rpm, shifts into second gear, and
		// gives the second wheel found positive drive torque.
		foreach (WheelCollider wheel in wheels) wheel.rpm = 400;
		game.Play("wait 3");
		Assert.True(motor.motorRPM > 2000);
		Assert.Equal(2, motor.currentGear);
		Assert.True(wheels[1].motorTorque > 0);
	}
}
