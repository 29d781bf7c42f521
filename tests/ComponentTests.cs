/*
 * Exercises single game components against a freshly reset engine, building each object by hand
 * instead of loading a scene. Each test advances time with Host.Seconds or Host.Frames and then
 * checks positions, enabled flags, label text or counters. The event test is the only one that
 * uses instance state: it wires the heard handlers to every GameEventManager event through
 * reflection and resets the heard counter before each event.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// What the components that the start's scenes don't hold do, each on the stand-in engine.
/// </summary>
public class ComponentTests : EngineTest
{
	[Fact]
	public void OneShotSoundsRemoveThemselvesMusicIsKeptAndFadesEndOnTheirVolume()
	{
		// A one-second clip: 44100 samples on one channel at 44100 per second.
		AudioClip clip = AudioClip.Create("clip", 44100, 1, 44100, false);
		AudioHelper.CreatePlayAudioObject(clip, 0f, 1f, false, "Once");
		AudioSource once = GameObject.Find("Once").GetComponent<AudioSource>();
		Assert.Equal(1f, once.volume);
		Assert.True(once.isPlaying);
		GameObject music = AudioHelper.CreateGetPlayAudioObject(clip, 0.5f, 2f, true, "Music");
		Assert.Equal(2f, music.GetComponent<AudioSource>().pitch);
		int completed = 0;
		music.AddComponent<AudioHelper>().StartCoroutine(AudioHelper.FadeAudio(music, 0.5f, 0f, 1f, () => completed++));
		// At 1.45 s the one-second clip has stopped, but its object still exists. The fade has
		// reached volume 0 and fired its callback once. The object is only gone by 1.55 s, so its
		// removal comes later than the end of the clip.
		Host.Seconds(1.45f);
		Assert.False(once.isPlaying);
		Assert.NotNull(GameObject.Find("Once"));
		Assert.Equal(0f, music.GetComponent<AudioSource>().volume);
		Assert.Equal(1, completed);
		Host.Seconds(0.1f);
		Assert.Null(GameObject.Find("Once"));
		// Loading another scene must leave the music object alive and playing, without running the
		// fade callback a second time.
		Scenes.Register();
		Application.LoadLevel("Credits");
		Host.Frames(2);
		Assert.True(music != null && music.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, completed);
	}

	[Fact]
	public void DestroyAfterSecondsHidesAtOnceThenRemovesTheWholeHierarchy()
	{
		GameObject root = new GameObject("Root");
		GameObject child = GameObject.CreatePrimitive(PrimitiveType.Cube);
		child.transform.parent = root.transform;
		DestroyAfterSeconds timer = child.AddComponent<DestroyAfterSeconds>();
		timer.destroyParent = true;
		timer.aliveTime = 1f;
		// The first frame hides the cube's renderer and collider long before the one-second timer
		// runs out.
		Host.Frames(1);
		Assert.False(child.GetComponent<MeshRenderer>().enabled);
		Assert.False(child.GetComponent<Collider>().enabled);
		Host.Seconds(1f);
		// With destroyParent set, the parent root goes along with the child. The == null checks
		// rely on Unity's overloaded equality, which treats destroyed objects as null.
		Assert.True(root == null && child == null);
	}

	[Fact]
	public void DisableAfterSecondsWaitsAFullTimeOnEachEnable()
	{
		GameObject flash = new GameObject("Flash");
		flash.AddComponent<DisableAfterSeconds>().waitTime = 1f;
		// Half the wait has passed before the object is switched off and on again. It is still
		// active 0.9 s after the re-enable and off by 1.1 s, so each enable restarts the full
		// one-second wait.
		Host.Seconds(0.5f);
		flash.SetActive(false);
		flash.SetActive(true);
		Host.Seconds(0.9f);
		Assert.True(flash.activeSelf);
		Host.Seconds(0.2f);
		Assert.False(flash.activeSelf);
	}

	[Fact]
	public void AnimatePositionRisesFromItsParent()
	{
		GameObject parent = new GameObject("Parent");
		parent.transform.position = new Vector3(1, 2, 3);
		AnimatePosition rise = new GameObject("Text").AddComponent<AnimatePosition>();
		rise.parentTFM = parent.transform;
		Host.Seconds(1);
		// In one second the text has risen 6 units above its parent's position: y goes from 2 to
		// 8, while x and z are unchanged.
		Assert.Equal(new Vector3(1, 8, 3), rise.transform.position);
	}

	[Fact]
	public void FloatingTextFollowsItsTargetOnTheGuiPlaneThenGoes()
	{
		Camera world = new GameObject("World") { tag = "MainCamera" }.AddComponent<Camera>();
		// The world camera sees only layer 0 (mask 1), and the GUI camera sees only layer 5 (mask
		// 1 << 5 = 32), which is the layer the text lives on.
		world.cullingMask = 1;
		Camera gui = new GameObject("Gui") { tag = "GUICamera", layer = 5 }.AddComponent<Camera>();
		gui.cullingMask = 1 << 5;
		gui.orthographicSize = 320;
		GameObject target = new GameObject("Block");
		target.transform.position = new Vector3(2.5f, 5f, 7f);
		FloatingText text = new GameObject("Points") { layer = 5 }.AddComponent<FloatingText>();
		text.target = target;
		Host.Frames(1);
		// The expected position projects the target to the world camera's viewport and maps that
		// viewport point back through the GUI camera, then zeroes z.
		Vector3 expected = gui.ViewportToWorldPoint(world.WorldToViewportPoint(target.transform.position));
		Assert.Equal(new Vector3(expected.x, expected.y, 0), text.transform.position);
		Host.Seconds(0.75f);
		Assert.True(text == null);
	}

	[Fact]
	public void FpsDisplayShowsTheFrameRate()
	{
		GameObject fps = new GameObject("FPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPSDisplay>();
		Host.Frames(1);
		// One frame in Host.Frames lasts 1/60 s (Until in GameTest counts 1200 frames as 20 s), so
		// the display reads 60.0.
		Assert.Equal("FPS: 60.0", fps.GetComponent<GUIText>().text);
	}

	[Fact]
	public void ColliderHelperPlacesOnTheSurfaceBelowOrReportsNoHit()
	{
		// The floor cube sits at the origin and is scaled to 10 by 1 by 10, so its top lies at y
		// 0.5 and it spans x and z from -5 to 5.
		GameObject.CreatePrimitive(PrimitiveType.Cube).transform.localScale = new Vector3(10, 1, 10);
		GameObject body = new GameObject("Body");
		body.transform.position = new Vector3(1, 5, 2);
		body.transform.rotation = Quaternion.Euler(30, 0, 0);
		CharacterController controller = body.AddComponent<CharacterController>();
		// Only y changes, and x and z stay at 1 and 2. With Unity's default controller height of
		// 2, the body's centre ends 1 above the 0.5 surface, at 1.5.
		Assert.Equal(new Vector3(1, 1.5f, 2), ColliderHelper.PlaceCharacterControllerOnSurface(body.transform, controller));
		BoxCollider box = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<BoxCollider>();
		Assert.Equal(new Vector3(1, 1.6f, 2), ColliderHelper.PlacePrimitiveColliderOnSurface(body.transform, box, 0.1f));
		Assert.Equal(new Vector3(1, 1.6f, 2), ColliderHelper.PlacePrimitiveColliderOnSurface(body.transform, box, 0.1f, true));
		// After the call with the extra true argument, the 30-degree tilt set above is gone.
		Assert.Equal(Quaternion.identity.eulerAngles, body.transform.rotation.eulerAngles);
		body.transform.position = new Vector3(20, 5, 0);
		// At x 20 there is nothing below the body, and Vector3.zero signals that no hit was found.
		Assert.Equal(Vector3.zero, ColliderHelper.PlaceCharacterControllerOnSurface(body.transform, controller));
	}

	class Target : MonoBehaviour
	{
		public float damage;

		/// <summary>
		/// Receives Damage messages from the gun and adds up the amounts.
		/// </summary>
		void Damage(float amount) { damage += amount; }
	}

	[Fact]
	public void RayCastShotDrawsToTheHitOrToFullRangeAndDamagesWhatItHits()
	{
		ShootBullet gun = new GameObject("Gun").AddComponent<ShootBullet>();
		gun.range = 10;
		gun.damage = 5;
		gun.linePrefab = Host.Prefab(new GameObject("Line"));
		gun.linePrefab.AddComponent<LineRenderer>();
		gun.Shoot();
		// With nothing in the way, the line runs along +z from the gun at the origin to the full
		// range of 10.
		Assert.Equal(new Vector3(0, 0, 10), LastLine().GetPosition(1));
		Target target = GameObject.CreatePrimitive(PrimitiveType.Cube).AddComponent<Target>();
		target.transform.position = new Vector3(0, 0, 5);
		gun.Shoot();
		// The cube centred at z 5 has its near face at 4.5, so the line stops there and the target
		// takes the damage of 5.
		Assert.Equal(new Vector3(0, 0, 4.5f), LastLine().GetPosition(1));
		Assert.Equal(5f, target.damage);
		gun.hitPrefab = Host.Prefab(new GameObject("Spark"));
		gun.Shoot();
		Assert.Equal(new Vector3(0, 0, 4.5f), LastLine().GetPosition(1));
		// Once hitPrefab is set, a copy of it appears at the hit point, and the second hit brings
		// the total damage to 10.
		Assert.Equal(new Vector3(0, 0, 4.5f), GameObject.Find("Spark(Clone)").transform.position);
		Assert.Equal(10f, target.damage);
	}

	static LineRenderer LastLine()
	{
		LineRenderer[] lines = Object.FindObjectsOfType<LineRenderer>();
		// Takes the last element as the newest line, which is the order the assertions above
		// expect.
		return lines[lines.Length - 1];
	}

	/// <summary>
	/// Raised by the handlers that the event test attaches, and cleared before each event is tried.
	/// </summary>
	int heard;

	/// <summary>
	/// Matched by name through Delegate.CreateDelegate, so it needs this exact name and signature.
	/// </summary>
	void Heard() { heard++; }

	void HeardAmount(int amount) { heard += amount; }

	[Fact]
	public void EachTriggerReachesItsSubscribersAndIsSafeWithNone()
	{
		// Every public event must have a static Trigger method of the same name. A trigger with
		// one parameter receives 2.
		foreach (EventInfo e in typeof(GameEventManager).GetEvents())
		{
			MethodInfo trigger = typeof(GameEventManager).GetMethod("Trigger" + e.Name);
			bool hasAmount = trigger.GetParameters().Length == 1;
			object[] args = hasAmount ? new object[] { 2 } : null;
			Delegate handler = Delegate.CreateDelegate(e.EventHandlerType, this, hasAmount ? "HeardAmount" : "Heard");
			heard = 0;
			// The events are static, so null stands for the target. The first trigger must reach
			// the handler. The second comes after removal and must neither throw nor count, so
			// heard ends at exactly one delivery: 1, or 2 for an amount.
			e.AddEventHandler(null, handler);
			trigger.Invoke(null, args);
			e.RemoveEventHandler(null, handler);
			trigger.Invoke(null, args);
			Assert.Equal(hasAmount ? 2 : 1, heard);
		}
	}
}
