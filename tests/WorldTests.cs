/*
 * Checks GoatMap's world. This covers traffic on point paths and collisions that fling the goat,
 * humans and crates. It also covers fighters, the free-edition fence, quality settings for cameras
 * and fog, and the goat's saved look. Each test loads the map with text commands, lets simulated
 * time pass with wait, and reads positions, velocities and components by name.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
	const string Full = "pref FREE_VERSION FALSE";

	static Vector3 Position(string name) { return Play.Object(name).transform.position; }

	[Fact]
	public void TrafficLoopsItsNamedPathEachLap()
	{
		// The taxi passes (40,50) at 5 s and is near z 89 at 9.9 s. By 10.1 s it is back near x 0,
		// z 50, so each lap starts again at its first point.
		Play.Run(Full, "load GoatMap", "wait 5");
		Assert.Equal(40f, Position("Taxi").x, 0);
		Assert.Equal(50f, Position("Taxi").z, 0);
		Play.More("wait 4.9");
		Assert.InRange(Position("Taxi").z, 88f, 90f);
		Play.More("wait 0.2");
		Assert.InRange(Position("Taxi").x, 0f, 2f);
		Assert.Equal(50f, Position("Taxi").z);
	}

	[Fact]
	public void TrafficHeadsForTheNextPointAndItsBodyFollows()
	{
		// Placed at (-60,0,10), the bus heads along +z at about 10 units a second, and its body
		// stays within 0.3 of it while facing +z.
		Play.Run(Full, "load GoatMap", "move Bus -60,0,10", "wait 0.1");
		Vector3 velocity = Play.Object("Bus").rigidbody.velocity;
		Assert.True(velocity.z > 0 && velocity.magnitude > 9.9f);
		Assert.True((Position("Bus") - Position("BusBody")).magnitude < 0.3f);
		Assert.True(Play.Object("BusBody").transform.forward.z > 0);
	}

	[Fact]
	public void BusLeftAloneDrivesToItsLastPointAndTurnsBack()
	{
		// Left alone, the bus is still heading out at 5 s and is coming back along -z by 10 s.
		Play.Run(Full, "load GoatMap", "wait 5");
		Assert.True(Position("Bus").z > 45 && Play.Object("Bus").rigidbody.velocity.z > 0);
		Play.More("wait 5");
		Assert.True(Position("Bus").z < 20 && Play.Object("Bus").rigidbody.velocity.z < 0);
	}

	[Theory]
	[InlineData(false, new[] { 3, 2, 1, 0, 1, 2, 3 })]
	[InlineData(true, new[] { 3, 0, 1, 2, 3, 0, 1 })]
	public void PointPathsBounceOrLoopAtTheEnds(bool loop, int[] expected)
	{
		// From point 2, a bouncing path goes 3 then back down to 0 and up again. A looping path
		// wraps from 3 to 0. Point 1 is the nearest to (-61,0,24).
		Play.Run(Full, "load GoatMap");
		FakeTweenPath path = Play.Get<FakeTweenPath>("BusPath");
		path.loop = loop;
		int point = 2;
		foreach (int next in expected) {
			point = path.getNextPoint(point);
			Assert.Equal(next, point);
		}
		Assert.Equal(1, path.getNearestPoint(new Vector3(-61, 0, 24)));
	}

	[Fact]
	public void TrafficFlingsTheGoatThenWaitsTenSeconds()
	{
		// A taxi hit sets the goat's hit to LIFE, flings it at (0,2,20) and enables revive. For
		// the next ten seconds the taxi leaves a crate still: still at 9 s, moving again after
		// 10.1 s.
		Play.Run(Full, "load GoatMap", "move Taxi 0,0,-1", "touch Taxi GOAT");
		Attack goat = Play.Get<Attack>("GOAT");
		Assert.Equal(goat.LIFE, goat.hit);
		Assert.Equal(new Vector3(0, 2, 20), goat.rigidbody.velocity);
		Assert.True(Play.Get<EasyButton>("ReviveButton").enabled);
		Play.More("wait 9", "move Crate 0,0,1", "touch Taxi Crate");
		Assert.Equal(Vector3.zero, Play.Object("Crate").rigidbody.velocity);
		Play.More("wait 1.1", "move Crate 0,0,1", "touch Taxi Crate");
		Assert.NotEqual(Vector3.zero, Play.Object("Crate").rigidbody.velocity);
	}

	[Fact]
	public void TrafficTurnsAHumanIntoAFlungRagdoll()
	{
		// A human hit by the bus body stops animating, stops being kinematic and gets the same
		// (0,2,20) fling.
		Play.Run(Full, "load GoatMap", "move BusBody 10,0,9", "touch BusBody Human");
		Assert.False(Play.Get<Animation>("Human").enabled);
		Assert.False(Play.Object("Human").rigidbody.isKinematic);
		Assert.Equal(new Vector3(0, 2, 20), Play.Object("Human").rigidbody.velocity);
	}

	[Fact]
	public void FightersGoIdleOnceTheOpponentIsDown()
	{
		// After Fighter2 is hit, Fighter1 turns idle within 2.1 s, while Fighter2's clip stays on
		// fight.
		Play.Run(Full, "load GoatMap", "wait 6");
		Assert.Equal("fight", Play.Get<Animation>("Fighter1").clip.name);
		Play.More("touch Taxi Fighter2", "wait 2.1");
		Assert.Equal("idle1", Play.Get<Animation>("Fighter1").clip.name);
		Assert.Equal("fight", Play.Get<Animation>("Fighter2").clip.name);
	}

	[Fact]
	public void FreeEditionFenceOffersTheFullVersionForThreeSeconds()
	{
		// The buy button opens a store address only once the platform is switched to an iPhone
		// player. The button hides after 3 s, and the full map has no fence at all.
		string output = Play.Run("pref FREE_VERSION TRUE", "load GoatMapFree", "wait 1", "touch FenceCollider GOAT", "wait 0.1");
		Assert.Contains("This area is unavailable in the free version.", output);
		Assert.True(Play.Object("FullVersionButton").activeSelf);
		Assert.DoesNotContain("OpenURL", Play.More("call FullVersionBuy buy"));
		Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/", Play.More("platform IPhonePlayer", "call FullVersionBuy buy"));
		Play.More("wait 3");
		Assert.False(Play.Object("FullVersionButton").activeSelf);
		Play.Run(Full, "load GoatMap", "wait 0.1");
		Assert.DoesNotContain(Host.sceneObjects, g => g.name == "FenceCollider");
	}

	[Theory]
	[InlineData("", 40, 25, 33, 25)]
	[InlineData("pref QUALITY NEW_MEDIUM", 85, 40, 67, 45)]
	[InlineData("pref QUALITY NEW_HIGH", 150, 75, 100, 75)]
	[InlineData("pref QUALITY ULTRA", 40, 25, 33, 25)]
	public void QualitySetsCullDistancesFarPlaneAndFog(string quality, float far, float layer15, float layer10, float fogStart)
	{
		Play.Run(Full, quality, "load GoatMap");
		Camera camera = Play.Get<Camera>("VehicleCamera");
		Assert.Equal(far, camera.farClipPlane);
		Assert.Equal(layer15, camera.layerCullDistances[15]);
		Assert.Equal(layer10, camera.layerCullDistances[10]);
		Assert.Equal(0f, camera.layerCullDistances[3]);
		Assert.Equal(fogStart, RenderSettings.fogStartDistance);
		Assert.True(RenderSettings.fog);
	}

	[Fact]
	public void CamerasFollowAndPositionsAreSmoothed()
	{
		// The main camera sits (0,3,-6) from the goat, and the shadow on it. A vehicle camera
		// following the goat settles at (0,5,-10) from it within 5 s.
		Play.Run(Full, "load GoatMap", "move GOAT 10,0,0", "wait 0.1");
		Assert.Equal(new Vector3(10, 3, -6), Position("MainCamera"));
		Assert.Equal(new Vector3(10, 0, 0), Position("GoatShadow"));
		Play.Get<CamSmoothFollow>("VehicleCamera").target = Play.Object("GOAT").transform;
		Play.More("wait 5");
		Assert.InRange((Position("VehicleCamera") - new Vector3(10, 5, -10)).magnitude, 0f, 0.01f);
		// Ten zeros and then 11 give 1.1. That is 11 / 10, so only the last ten samples are
		// averaged, not all eleven.
		for (int i = 0; i < 10; i++) Play.More("call SmoothedPosition updatePositionAverage 0,0,0");
		Play.More("call SmoothedPosition updatePositionAverage 11,0,0");
		Assert.Equal(new Vector3(1.1f, 0, 0), Position("SmoothedPosition"));
	}

	[Fact]
	public void GoatTakesItsSavedColourDiscoAndGiantShadow()
	{
		// Each channel comes from its own pref, and a missing blue pref leaves blue at white's
		// value. The shadow's far plane is 100, or 400 for the giant goat, and disco changes the
		// colour between 0.2 s and 0.3 s.
		Play.Run(Full, "pref GOAT_COLOR_R 0.5", "pref GOAT_COLOR_G 0.25", "pref GOAT_COLOR_B 1.0", "load GoatMap");
		Color colour = Play.Get<SkinnedMeshRenderer>("GOAT").material.color;
		Assert.Equal(new[] { 0.5f, 0.25f, 1f }, new[] { colour.r, colour.g, colour.b });
		Assert.Equal(100f, Play.Get<Projector>("GoatShadow").farClipPlane);
		Play.Run(Full, "pref GOAT_COLOR_R 0.5", "pref GOAT_COLOR_G 0.25", "load GoatMap");
		Assert.Equal(Color.white.b, Play.Get<SkinnedMeshRenderer>("GOAT").material.color.b);
		Play.Run(Full, "pref DISCO_GOAT 1", "pref GIANT_GOAT 1", "load GoatMap", "wait 0.2");
		Color first = Play.Get<SkinnedMeshRenderer>("GOAT").material.color;
		Play.More("wait 0.1");
		Assert.NotEqual(first.r, Play.Get<SkinnedMeshRenderer>("GOAT").material.color.r);
		Assert.Equal(400f, Play.Get<Projector>("GoatShadow").farClipPlane);
	}
}
