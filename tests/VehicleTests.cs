/*
 * Exercises vehicles on the full-edition GoatMap. Tests move the goat or a vehicle with move
 * commands, let time pass with wait, and call the vehicle controller by name. They then check the
 * enter button, cameras, joysticks, audio, messages and rigidbodies. Enter and Vehicles look their
 * components up by name on every use rather than keeping them.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
	const string Full = "pref FREE_VERSION FALSE";

	static EasyButton Enter { get { return Play.Get<EasyButton>("EnterVehicleButton"); } }

	static VehicleController Vehicles { get { return Play.Get<VehicleController>("VehicleController"); } }

	[Fact]
	public void NearestLiveVehicleInReachShowsTheEnterButton()
	{
		// The vehicle sound plays when the button first appears, not again on later waits. The
		// helicopter at x 17 is one unit from the goat, so it wins. With the goat at 23, the car
		// at 20 is 3 away and the helicopter 6, so the car is nearest again.
		Play.Run(Full, "load GoatMap", "wait 1");
		Assert.False(Enter.enabled);
		string output = Play.More("move GOAT 16,0,0", "wait 1");
		Assert.True(Enter.enabled);
		Assert.Same(Vehicles.CarIcon, Enter.ActiveTexture);
		Assert.Contains("sound vehicle", output);
		Assert.DoesNotContain("sound vehicle", Play.More("wait 1"));
		Play.More("move Helicopter 17,0,0", "wait 1");
		Assert.Same(Vehicles.HelicopterIcon, Enter.NormalTexture);
		Play.More("move GOAT 23,0,0", "wait 1");
		Assert.Same(Vehicles.CarIcon, Enter.NormalTexture);
	}

	[Fact]
	public void ReachIsFiveUnits()
	{
		// With the car at x 20, a goat at 14.9 is 5.1 away and out of reach, while one at 15 is
		// exactly 5 away and in reach.
		Play.Run(Full, "load GoatMap", "move GOAT 14.9,0,0", "wait 1");
		Assert.False(Enter.enabled);
		Play.More("move GOAT 15,0,0", "wait 1");
		Assert.True(Enter.enabled);
	}

	[Fact]
	public void ButtonIsHiddenWhileDeadOrHolding()
	{
		Play.Run(Full, "load GoatMap", "move GOAT 16,0,0", "wait 1");
		// Holding any object in the gravity gun hides the button, dropping it brings the button
		// back, and death hides it again.
		Play.Get<GravityGun>("GravityGun").heldObject = Play.Object("Crate");
		Play.More("wait 1");
		Assert.False(Enter.enabled);
		Play.Get<GravityGun>("GravityGun").heldObject = null;
		Play.More("wait 1");
		Assert.True(Enter.enabled);
		Play.More("call GOAT die", "wait 1");
		Assert.False(Enter.enabled);
	}

	[Fact]
	public void CarIsEnteredDrivenAndLeft()
	{
		// Entering switches to the vehicle camera, which follows COM. It leaves only the main
		// stick on, unmutes the car and shows the ride message.
		string output = Play.Run(Full, "load GoatMap", "move GOAT 16,0,0", "wait 1", "call VehicleController enterVehicle", "wait 1.1");
		Assert.Contains("sound car_start", output);
		Assert.Equal(new Vector3(20, 0, 0), Play.Object("CoolCar").transform.position);
		Assert.True(Play.Get<Renderer>("JeepWheel4").enabled);
		Assert.True(Play.Get<Camera>("VehicleCamera").enabled);
		Assert.False(Play.Get<Camera>("MainCamera").enabled);
		Assert.Same(Play.Object("COM").transform, Play.Get<CamSmoothFollow>("VehicleCamera").target);
		Assert.True(Play.Get<EasyJoystick>("MainJoystick").enabled);
		Assert.False(Play.Get<EasyJoystick>("ThrottleJoystick").enabled);
		Assert.False(Play.Get<EasyJoystick>("Joystick").enabled);
		Assert.False(Play.Get<AudioSource>("Car").mute);
		Assert.Equal("Let's ride!", Play.Text("MainText"));
		// A stick y of -0.5 gives a velocity of -10 along z, so the car reverses at 20 units per
		// unit of stick.
		Play.More("call MainJoystick On_JoystickMove 0,-0.5");
		Assert.Equal(new Vector3(0, 0, -10), Play.Object("CoolCar").rigidbody.velocity);
		// Leaving puts the goat one unit above the car, at (30,1,5), parks the car at y -500 with
		// its wheels hidden, and mutes its sound.
		Play.More("move CoolCar 30,0,5", "call VehicleController enterVehicle");
		Assert.Equal(new Vector3(30, 1, 5), Play.Object("GOAT").transform.position);
		Assert.Equal(-500f, Play.Object("CoolCar").transform.position.y);
		Assert.False(Play.Get<Renderer>("JeepWheel4").enabled);
		Assert.True(Play.Get<Camera>("MainCamera").enabled);
		Assert.True(Play.Get<EasyJoystick>("Joystick").enabled);
		Assert.True(Play.Get<AudioSource>("Car").mute);
	}

	[Fact]
	public void CarSteersWithStickX()
	{
		Play.Run(Full, "load GoatMap", "move GOAT 16,0,0", "wait 1", "call VehicleController enterVehicle", "call MainJoystick On_JoystickMove 1,1");
		Vector3 velocity = Play.Object("CoolCar").rigidbody.velocity;
		Assert.True(velocity.x > 0 && velocity.z > 0);
	}

	[Fact]
	public void HelicopterFliesAndCrashes()
	{
		// In the helicopter, full throttle raises the engine pitch to 1.5 and moves it forward
		// along z.
		string output = Play.Run(Full, "load GoatMap", "move GOAT -16,0,0", "wait 1", "call VehicleController enterVehicle", "wait 1.1");
		Assert.Contains("sound helicopter_start", output);
		Assert.True(Play.Get<EasyJoystick>("ThrottleJoystick").enabled);
		Assert.False(Play.Get<AudioSource>("Helicopter").mute);
		Play.More("call ThrottleJoystick On_JoystickMove 0,1", "wait 0.02");
		Assert.Equal(1.5f, Play.Get<AudioSource>("Helicopter").pitch, 3);
		Assert.True(Play.Object("Helicopter").rigidbody.velocity.z > 0);
		Play.More("call MainJoystick On_JoystickMove 90,80");
		Vector3 turn = Play.Object("Helicopter").transform.eulerAngles;
		Assert.Equal(10f, turn.x, 2);
		Assert.Equal(30f, turn.y, 2);
		// Hitting a rock while flying puts the goat one unit above the helicopter, frees its
		// constraints and brings back the main camera. The wreck then no longer offers the enter
		// button.
		output = Play.More("touch Helicopter Rock");
		Assert.Equal(Play.Object("Helicopter").transform.position + Vector3.up, Play.Object("GOAT").transform.position);
		output += Play.More("wait 0.1");
		Assert.Contains("sound helicopter_explosion", output);
		Assert.Equal("boom!", Play.Text("MainText"));
		Assert.Equal(RigidbodyConstraints.None, Play.Object("Helicopter").rigidbody.constraints);
		Assert.True(Play.Get<Camera>("MainCamera").enabled);
		Play.More("wait 1");
		Assert.False(Enter.enabled);
	}

	[Fact]
	public void HelicopterPushesUntaggedBodiesAway()
	{
		// The crate is pushed straight along z with no x part. The second run omits Full and only
		// checks that touching a fence throws nothing.
		Play.Run(Full, "load GoatMap", "move Crate -20,0,3", "touch Helicopter Crate");
		Vector3 push = Play.Object("Crate").rigidbody.velocity;
		Assert.True(push.z > 0);
		Assert.Equal(0f, push.x, 3);
		Assert.DoesNotContain("Exception", Play.Run("load GoatMap", "touch Helicopter FenceCollider"));
	}

	[Fact]
	public void CameraTriggersSetTheInsideFlags()
	{
		// Entering each camera trigger sets that object's inside flag, and leaving it clears the
		// flag; call prints getInside's return value.
		Play.Run(Full, "load GoatMap", "touch CameraTrigger GOAT", "touch CameraTrigger Car", "touch CameraTrigger Helicopter");
		Assert.True(Play.Get<MoveCamera3rdPerson>("GOAT").goatInside);
		Assert.Equal("True", Play.More("call Car getInside").Trim());
		Assert.True(Play.Get<HelicopterScript>("Helicopter").getInside());
		Play.More("untouch CameraTrigger GOAT", "untouch CameraTrigger Car", "untouch CameraTrigger Helicopter");
		Assert.False(Play.Get<MoveCamera3rdPerson>("GOAT").goatInside);
		Assert.False(Play.Get<CoolCarScript>("Car").getInside());
		Assert.False(Play.Get<HelicopterScript>("Helicopter").getInside());
	}
}
