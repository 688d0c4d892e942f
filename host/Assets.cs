// The assets the scenes share, made once and kept across scene loads as in a Unity build:
// blank placeholder textures and materials, short generated tones for the clips, and the
// prefabs the scripts instantiate.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Assets
{
	/// <summary>
	/// Scenes.Tiles sizes its loop by this array's length and reads prices[i] for each entry, so
	/// adding a texture here needs a matching entry in every prices array passed to Scenes.Tiles,
	/// which has three entries now.
	/// </summary>
	public static readonly Texture[] tiles = { new Texture("round"), new Texture("rect"), new Texture("hex") };
	public static readonly Material tunnel = new Material("Tunnel"), gem = new Material("Gem"), shield = new Material("Shield"), clock = new Material("Clock");
	/// <summary>
	/// These clips last 20 or 30 seconds, so Tone skips the fade-out. For example, menuTheme is 20
	/// × 22050 = 441000 samples, mixing 55 and 110 Hz sines with each one scaled by 0.5 / 2 = 0.25.
	/// </summary>
	public static readonly AudioClip menuTheme = Tone("MenuTheme", 20, 55, 110), normalTheme = Tone("NormalTheme", 30, 33, 130), eventTheme = Tone("EventTheme", 20, 49, 98);
	/// <summary>
	/// Each array holds three 0.3-second clips from Tones. For example, Glass is 1800, 2700 and
	/// 4050 Hz.
	/// </summary>
	public static readonly AudioClip[] glass = Tones("Glass", 1800), whoop = Tones("Whoop", 600), textIn = Tones("TextIn", 900), boom = Tones("Boom", 80), good = Tones("Good", 1200);

	/// <summary>
	/// These prefabs are not readonly: the static constructor below assigns them, and the scenes
	/// copy them into script fields.
	/// </summary>
	public static GameObject segment, gemPrefab, mine, bigMine, barrier, shards, stick, web, goodText, badText, audioPlayer,
		ripple, ripple2, eventMarker, spawnPoint, purchaseEffect, goodBall, badBall, slower, spiner, acc, converter, heart, shaker;

	/// <summary>
	/// The static field initializers above run before this body in textual order, so the gem and
	/// tunnel materials and the clips already exist when the prefab builders refer to them.
	/// </summary>
	static Assets()
	{
		// Each Life call adds a destroyInTime with the given lifeTime: 40 here, and 60, 2 or 300
		// for the other prefabs. The stick, spawn point, audio player, ripple and ball prefabs get
		// none.
		segment = Engine.Prefab(() => { GameObject go = Scenes.Obj("Segment"); go.AddComponent<MeshFilter>(); Life(go, 40); return go; });
		gemPrefab = Engine.Prefab(() =>
		{
			GameObject go = Scenes.Obj("Gem");
			go.tag = "gem1";
			Scenes.Trigger(go, 2);
			// The gem's light is added but starts disabled.
			go.AddComponent<Light>().enabled = false;
			go.AddComponent<Renderer>().material = gem;
			go.AddComponent<rotating>().doForward = 30;
			Life(go, 60);
			return go;
		});
		mine = Engine.Prefab(() => { GameObject go = Scenes.Obj("Mine"); go.tag = "mine1"; Scenes.Trigger(go, 2); go.AddComponent<destroy>(); Life(go, 60); return go; });
		bigMine = Engine.Prefab(() =>
		{
			GameObject go = Scenes.Obj("BigMine");
			Life(go, 60);
			// Two spikes sit at local y 10 and −10. Each is its own radius-3 trigger tagged
			// bigMine with a RoateAroundParent, while the BigMine root carries no collider or tag.
			for (int i = 0; i < 2; i++)
			{
				GameObject spike = Scenes.Obj("Spike", go, new Vector3(0, i == 0 ? 10 : -10, 0));
				spike.tag = "bigMine";
				Scenes.Trigger(spike, 3);
				RoateAroundParent r = spike.AddComponent<RoateAroundParent>();
				r.doForward = true; r.speedRange = 3;
			}
			return go;
		});
		barrier = Engine.Prefab(() =>
		{
			GameObject go = Scenes.Obj("Barrier");
			Life(go, 60);
			// The tag and the radius-10 trigger sit on the grandchild Hit under Seal, not on the
			// Barrier root, so anything reading the collision gets the Hit object.
			GameObject hit = Scenes.Obj("Hit", Scenes.Obj("Seal", go));
			hit.tag = "barrier";
			Scenes.Trigger(hit, 10);
			return go;
		});
		shards = Engine.Prefab(() => { GameObject go = Scenes.Obj("Shards"); Life(go, 2); return go; });
		stick = Engine.Prefab(() => { GameObject go = Scenes.Obj("Stick"); go.tag = "pipe"; Scenes.Trigger(go, 9.5f); go.AddComponent<webStick>(); return go; });
		web = Engine.Prefab(() => { GameObject go = Scenes.Obj("Web"); Life(go, 60); return go; });
		goodText = Engine.Prefab(() => FlyingText("GoodText"));
		badText = Engine.Prefab(() => { GameObject go = FlyingText("BadText"); Scenes.Obj("MineEffect", go); return go; });
		audioPlayer = Engine.Prefab(() => { GameObject go = Scenes.Obj("AudioPlayer"); go.AddComponent<AudioSource>(); return go; });
		ripple = Engine.Prefab(() => Ripple("Ripple"));
		ripple2 = Engine.Prefab(() => Ripple("Ripple2"));
		eventMarker = Engine.Prefab(() =>
		{
			GameObject go = Scenes.Obj("EventController");
			go.tag = "EventController";
			go.AddComponent<levelInfo>();
			Scenes.Trigger(go, 20);
			Life(go, 300);
			return go;
		});
		spawnPoint = Engine.Prefab(() => Scenes.Obj("SpawnPoint"));
		purchaseEffect = Engine.Prefab(() => { GameObject go = Scenes.Obj("PurchaseEffect"); Life(go, 2); return go; });
		goodBall = Engine.Prefab(() => Ball("GoodBall", "good"));
		badBall = Engine.Prefab(() => Ball("BadBall", "bad"));
		slower = Engine.Prefab(() => Ball("Slower", "slower"));
		spiner = Engine.Prefab(() => Ball("Spiner", "spiner"));
		acc = Engine.Prefab(() => Ball("Acc", "acc"));
		converter = Engine.Prefab(() => Ball("Converter", "converter"));
		heart = Engine.Prefab(() => Ball("Heart", "heart"));
		shaker = Engine.Prefab(() => Ball("Shaker", "shaker"));
	}

	static void Life(GameObject go, float seconds) { go.AddComponent<destroyInTime>().lifeTime = seconds; }

	/// <summary>
	/// Builds root → Text → Outline, two nested TextMesh objects, with DestroyTextEffect on the
	/// innermost one only.
	/// </summary>
	static GameObject FlyingText(string name)
	{
		GameObject root = Scenes.Obj(name);
		GameObject text = Scenes.Obj("Text", root);
		text.AddComponent<TextMesh>();
		GameObject outline = Scenes.Obj("Outline", text);
		outline.AddComponent<TextMesh>();
		outline.AddComponent<DestroyTextEffect>();
		return root;
	}

	static GameObject Ripple(string name)
	{
		// A null parent leaves the ripple as a root UI object with a RectTransform, tinted white
		// at half alpha.
		GameObject go = Scenes.Ui(name, null);
		go.AddComponent<Image>().color = new Color(1, 1, 1, 0.5f);
		go.AddComponent<ripple>();
		return go;
	}

	/// <summary>
	/// Unlike the trigger prefabs, a ball gets a solid radius-1 sphere collider, so its tag is what
	/// tells one kind from another.
	/// </summary>
	static GameObject Ball(string name, string tag)
	{
		GameObject go = Scenes.Obj(name);
		go.tag = tag;
		go.AddComponent<SphereCollider>().radius = 1;
		go.AddComponent<ball>();
		go.AddComponent<destroy>();
		return go;
	}

	/// <summary>Three short effect clips a fifth apart.</summary>
	static AudioClip[] Tones(string name, float hz)
	{
		// The multipliers are 1.5 and 1.5² = 2.25. For example, Boom gives 80, 120 and 180 Hz
		// clips named Boom, Boom2 and Boom3.
		return new[] { Tone(name, 0.3f, hz), Tone(name + "2", 0.3f, hz * 1.5f), Tone(name + "3", 0.3f, hz * 2.25f) };
	}

	/// <summary>A clip of sines at the given frequencies, fading out for short effects.</summary>
	static AudioClip Tone(string name, float seconds, params float[] hz)
	{
		// Every clip is mono at 22050 samples per second.
		const int rate = 22050;
		// The cast truncates: 0.3 s gives 6615 samples.
		int n = (int)(seconds * rate);
		float[] data = new float[n];
		for (int i = 0; i < n; i++)
			foreach (float f in hz) data[i] += (float)Math.Sin(2 * Math.PI * f * i / rate) * 0.5f / hz.Length * (seconds < 1 ? 1 - (float)i / n : 1);
		// The arguments are the sample count, one channel, the rate and no streaming. SetData then
		// writes the whole buffer from offset 0.
		AudioClip clip = AudioClip.Create(name, n, 1, rate, false);
		clip.SetData(data, 0);
		return clip;
	}
}
