/*
 * Each test builds a small scene inside Engine.Load, advances game time with Engine.Run or
 * Engine.Frame, and checks active flags, positions, velocities or drawn GUI text. Objects made in
 * the Load callback reach the test through locals assigned in the lambda. Positions are compared
 * as ToString text, which rounds each axis to two decimals, so float error below that does not
 * fail an assert.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 15: scene effects, triggers and pushes, waypoint demos, each script on objects of its own.</summary>
public class EffectsTests : EngineTest
{
	/// <summary>
	/// Counts by name over all objects rather than keeping references, so pool clones are found by
	/// their "(Clone)" names and only those with activeSelf count.
	/// </summary>
	static int Active(string name) => Engine.objects.Count(g => g.name == name && g.activeSelf);

	/// <summary>
	/// Load already makes the three pooled clones, all inactive. After SprayCash one is out by 0.35
	/// s and falling below the spawner's height of 10. By 1.55 s all three are out and cashFlow is
	/// off, so the count stops at pooledAmount 3 even though maximunAmount is 5.
	/// </summary>
	[Fact]
	public void CashSpawnerSpraysNotesFromItsPoolUntilMaximunAmountTicks()
	{
		CashSpawner spawner = null;
		Engine.Load(() =>
		{
			var note = new GameObject("Note", prefab: true);
			note.AddComponent<Rigidbody>();
			spawner = Add<CashSpawner>("CashSpawner", new Vector3(0, 10, 0));
			spawner.cash = new[] { note };
			spawner.pooledAmount = 3;
			spawner.maximunAmount = 5;
		});
		Assert.Equal(3, Engine.objects.Count(g => g.name == "Note(Clone)"));
		Assert.Equal(0, Active("Note(Clone)"));

		spawner.SprayCash();
		Engine.Run(0.35f);
		Assert.Equal(1, Active("Note(Clone)"));
		Assert.True(GameObject.Find("Note(Clone)").transform.position.y < 10);
		Engine.Run(1.2f);
		Assert.Equal(3, Active("Note(Clone)"));
		Assert.False(spawner.cashFlow);
	}

	/// <summary>
	/// Firing needs no call: nothing is active at 0.45 s and two clones are by 1.05 s. Once the
	/// spawner is off, another second adds none, and the two already out stay.
	/// </summary>
	[Fact]
	public void PooledScriptFiresEveryFireTimeUntilDisabled()
	{
		PooledScript pool = null;
		Engine.Load(() =>
		{
			pool = Add<PooledScript>("PooledScript");
			pool.bloodObj = new GameObject("Blood", prefab: true);
			pool.pooledAmount = 4;
		});
		Engine.Run(0.45f);
		Assert.Equal(0, Active("Blood(Clone)"));
		Engine.Run(0.6f);
		Assert.Equal(2, Active("Blood(Clone)"));
		pool.gameObject.SetActive(false);
		Engine.Run(1);
		Assert.Equal(2, Active("Blood(Clone)"));
	}

	/// <summary>
	/// Turning the object off and on 0.5 s into a run must restart the countdown. It is still shown
	/// 0.7 s later, 1.2 s after the first enable, and is hidden 1.1 s after the restart.
	/// </summary>
	[Fact]
	public void HideInTimeHidesAfterItsTimeAndADisableCancelsTheCountdown()
	{
		HideInTime effect = null;
		Engine.Load(() => (effect = Add<HideInTime>("Effect")).HideIn = 1);
		Engine.Run(0.9f);
		Assert.True(effect.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(effect.gameObject.activeSelf);

		effect.gameObject.SetActive(true);
		Engine.Run(0.5f);
		effect.gameObject.SetActive(false);
		effect.gameObject.SetActive(true);
		Engine.Run(0.7f);
		Assert.True(effect.gameObject.activeSelf);
		Engine.Run(0.4f);
		Assert.False(effect.gameObject.activeSelf);
	}

	/// <summary>
	/// A yaw of 90 degrees turns local left, (-1, 0, 0), into world +z, so (0, 0, 5) after one
	/// second means 5 units a second along local left.
	/// </summary>
	[Fact]
	public void SimpleMoveGoesLeftInLocalSpaceThenTurnsOff()
	{
		SimpleMove mover = null;
		Engine.Load(() =>
		{
			mover = Add<SimpleMove>("SimpleMove");
			mover.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		});
		Engine.Run(1);
		Assert.Equal(new Vector3(0, 0, 5).ToString(), mover.transform.position.ToString());
		Engine.Run(2.1f);
		Assert.False(mover.gameObject.activeSelf);
	}

	[Fact]
	public void SpinTurnsEachFrameResetsAndTurnsOff()
	{
		Spin spin = null;
		Engine.Load(() =>
		{
			spin = Add<Spin>("Spin");
			spin.up = true;
			spin.disableIn = true;
		});
		// Ten frames give a yaw of 20 degrees, 2 degrees a frame with up set. One frame with reset
		// set brings the yaw back to 0.
		Engine.Run(10 / 60f);
		Assert.Equal(20, spin.transform.eulerAngles.y, 2);
		spin.up = false;
		spin.reset = true;
		Engine.Frame();
		Assert.Equal(0, spin.transform.eulerAngles.y, 2);
		Engine.Run(3);
		Assert.False(spin.gameObject.activeSelf);
	}

	/// <summary>
	/// At 0.5 s forward is (0, -0.71, 0.71), 45 degrees about local x, half of the 90. The last
	/// assert passes only if the orientation at 4.5 s matches the one at 0.5 s.
	/// </summary>
	[Fact]
	public void RotationHelperTurnsAboutLocalXForEver()
	{
		RotationHelper helper = null;
		Engine.Load(() =>
		{
			helper = Add<RotationHelper>("RotationHelper");
			helper.duration = 1;
			helper.rotation = 90;
		});
		Engine.Run(0.5f);
		var half = (helper.transform.rotation * Vector3.forward).ToString();
		Assert.Equal(new Vector3(0, -0.71f, 0.71f).ToString(), half);
		Engine.Run(4);
		Assert.Equal(half, (helper.transform.rotation * Vector3.forward).ToString());
	}

	/// <summary>
	/// A trigger bumper fires only with onTrigger set, whatever onCollision says. A solid bumper
	/// fires only with onCollision set. The body starts 2 units above the bumper and has two
	/// seconds to land.
	/// </summary>
	[Theory]
	[InlineData(true, true, true, true)]
	[InlineData(true, false, true, false)]
	[InlineData(false, true, true, true)]
	[InlineData(false, true, false, false)]
	public void EventCollisionTriggerFiresPerFlag(bool isTrigger, bool onTrigger, bool onCollision, bool fired)
	{
		int calls = 0;
		Engine.Load(() =>
		{
			var box = Add<BoxCollider>("Bumper");
			box.isTrigger = isTrigger;
			var trigger = box.gameObject.AddComponent<EventCollisionTrigger>();
			trigger.onTrigger = onTrigger;
			trigger.onCollision = onCollision;
			trigger.myEvent = new UnityEngine.Events.UnityEvent();
			trigger.myEvent.AddListener(() => calls++);
			Add<Rigidbody>("Body", new Vector3(0, 2, 0)).gameObject.AddComponent<BoxCollider>();
		});
		Engine.Run(2);
		Assert.Equal(fired, calls > 0);
	}

	/// <summary>
	/// Seen from the trigger at the origin, the walker at distance 2 and Near at 3 lie inside the
	/// five-unit reach, while Far at 9 lies outside it.
	/// </summary>
	[Fact]
	public void ApplyForcePushesBodiesWithinFiveUnitsAndStopsTheirNavMove()
	{
		EventCollisionTrigger trigger = null;
		navMove walker = null;
		Rigidbody near = null, far = null;
		Engine.Load(() =>
		{
			trigger = Add<EventCollisionTrigger>("Trigger");
			walker = Add<navMove>("Walker", new Vector3(2, 0, 0));
			walker.waypoints = new[] { new Vector3(2, 0, 50) };
			walker.gameObject.AddComponent<NavMeshAgent>();
			walker.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			near = Add<Rigidbody>("Near", new Vector3(0, 0, 3));
			near.gameObject.AddComponent<BoxCollider>();
			far = Add<Rigidbody>("Far", new Vector3(0, 0, 9));
			far.gameObject.AddComponent<BoxCollider>();
		});
		Engine.Run(0.5f);
		float walked = walker.transform.position.z;
		Assert.True(walked > 2);

		var before = near.velocity;
		// SendMessage runs ApplyForce at once, so the velocity change is read without advancing
		// time.
		trigger.SendMessage("ApplyForce", 600);
		var pushed = near.velocity - before;
		Assert.True(pushed.z > 0 && pushed.y > 0);
		Assert.False(walker.GetComponent<NavMeshAgent>().enabled);
		Assert.False(walker.GetComponent<BoxCollider>().isTrigger);
		Engine.Run(0.5f);
		Assert.Equal(walked, walker.transform.position.z);
		Assert.Equal(0, far.velocity.x);
		Assert.True(far.velocity.z == 0);
	}

	/// <summary>
	/// Both balls drop from 2 units. Only the ground under x 0 is tagged suelo, so only the first
	/// ball's landing may clear saltando.
	/// </summary>
	[Fact]
	public void TestJumpLandsOnSueloOnlyOnGroundTaggedSo()
	{
		testJump ball = null, other = null;
		Engine.Load(() =>
		{
			var ground = Add<BoxCollider>("Ground", new Vector3(0, -0.5f, 0));
			ground.gameObject.tag = "suelo";
			ground.size = new Vector3(10, 1, 10);
			Add<BoxCollider>("Crate", new Vector3(20, -0.5f, 0));
			foreach (var x in new[] { 0, 20 })
			{
				var jumper = Add<testJump>("Ball" + x, new Vector3(x, 2, 0));
				jumper.gameObject.AddComponent<Rigidbody>();
				jumper.gameObject.AddComponent<BoxCollider>();
				if (x == 0) ball = jumper; else other = jumper;
			}
			ball.saltando = true;
		});
		Engine.Run(1);
		Assert.False(ball.saltando);
		Assert.True(other.saltando);
	}

	[Fact]
	public void PelotitaPushesThePlayerBallWhileHeld()
	{
		pelotita buttons = null;
		Rigidbody player = null;
		Engine.Load(() =>
		{
			player = Add<Rigidbody>("Ball");
			player.gameObject.tag = "Player";
			buttons = Add<pelotita>("pelotita");
		});
		buttons.Right();
		Engine.Run(0.5f);
		float right = player.velocity.x;
		Assert.True(right > 0);
		buttons.CancelRight();
		Engine.Run(0.5f);
		// After CancelRight the x velocity must hold exactly for 0.5 s, so nothing else may push
		// the ball in that time.
		Assert.Equal(right, player.velocity.x);
		buttons.Left();
		Engine.Run(0.5f);
		Assert.True(player.velocity.x < right);
	}

	/// <summary>
	/// An out parameter cannot be used inside a lambda, so the callback fills made instead. The
	/// path has two 5-unit legs: along +z to (0, 0, 5), then along +x.
	/// </summary>
	static splineMove Walker<T>(out T demo) where T : MonoBehaviour, new()
	{
		T made = null;
		splineMove move = null;
		Engine.Load(() =>
		{
			made = Add<T>(typeof(T).Name);
			made.gameObject.AddComponent<Animator>();
			move = made.gameObject.AddComponent<splineMove>();
			move.waypoints = new[] { Vector3.zero, new Vector3(0, 0, 5), new Vector3(5, 0, 5) };
		});
		demo = made;
		return move;
	}

	[Fact]
	public void CameraInputDemoHoldsTheWalkerAtTheStartUntilUp()
	{
		var move = Walker(out CameraInputDemo demo);
		Engine.Run(1);
		Assert.Equal(Vector3.zero.ToString(), move.transform.position.ToString());
		Assert.Contains(demo.infoText, GUI.drawn);

		Input.down.Add("up");
		Engine.Run(1);
		Assert.Equal(new Vector3(0, 0, 5).ToString(), move.transform.position.ToString());
		Assert.Empty(GUI.drawn);
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(5, 0, 5).ToString(), move.transform.position.ToString());
		Assert.Contains(demo.infoText, GUI.drawn);
	}

	/// <summary>
	/// Holding right for 2 s or more clamps progress at Duration. Holding left for one second from
	/// there lands on the corner (0, 0, 5) facing 270 degrees, which is -x, back along the second
	/// leg. Five more seconds stop progress at 0.
	/// </summary>
	[Fact]
	public void PathInputDemoScrubsTheWalkerWithinItsPath()
	{
		var move = Walker(out PathInputDemo demo);
		Engine.Frame();
		Input.held.Add("right");
		Engine.Run(1);
		Assert.Equal(1, demo.progress, 2);
		Assert.Equal(5, move.GetComponent<Animator>().GetFloat("Speed"));
		Engine.Run(2);
		Assert.Equal(move.tween.Duration(), demo.progress);
		Assert.Equal(new Vector3(5, 0, 5).ToString(), move.transform.position.ToString());
		Assert.Equal(0, move.GetComponent<Animator>().GetFloat("Speed"));

		Input.held.Clear();
		Input.held.Add("left");
		Engine.Run(1);
		Assert.Equal(move.tween.Duration() - 1, demo.progress, 2);
		Assert.Equal(new Vector3(0, 0, 5).ToString(), move.transform.position.ToString());
		Assert.Equal(270, move.transform.eulerAngles.y, 1);
		Engine.Run(5);
		Assert.Equal(0, demo.progress);
		// Input.held is static and outlives the test, so it is emptied here.
		Input.held.Clear();
	}
}
