/*
 * Makes one effect or audio script live on a bare object and checks, frame by frame, what it does:
 * music and sound set by PlayerPrefs, objects that leave after a time or once childless, turning,
 * orbiting and particle emission. The constructor also turns the camera's static rotating flag
 * back on, which one test clears.
 */
using UnityEngine;
using Xunit;

// Tests share the engine's static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
	public EffectTests()
	{
		Host.Reset();
		CFX_Demo_RotateCamera.rotating = true;
	}

	/// <summary>
	/// The script is added before the object goes live, so Host.Add gives it Awake and OnEnable and
	/// the first Step gives it Start.
	/// </summary>
	static T Live<T>(GameObject gameObject) where T : Component, new()
	{
		T component = gameObject.AddComponent<T>();
		Host.Add(gameObject);
		return component;
	}

	[Fact]
	public void AudioManagerPlaysMusicOnlyWhenMusicIsOne()
	{
		AudioManager[] managers = new AudioManager[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject gameObject = new GameObject("Audio");
			managers[i] = gameObject.AddComponent<AudioManager>();
			managers[i].audioMain = gameObject.AddComponent<AudioSource>();
			managers[i].audioMain.Play();
		}
		// Each source is already playing, and the managers get their first frames under music 1,
		// then 2, then no key at all.
		Host.Add(managers[0].gameObject);
		PlayerPrefs.SetInt("music", 1);
		Host.Step(0.1f);
		Host.Add(managers[1].gameObject);
		PlayerPrefs.SetInt("music", 2);
		Host.Step(0.1f);
		PlayerPrefs.DeleteAll();
		Host.Add(managers[2].gameObject);
		Host.Step(0.1f);

		Assert.True(managers[0].audioMain.isPlaying);
		Assert.False(managers[1].audioMain.isPlaying);
		Assert.False(managers[2].audioMain.isPlaying);
	}

	[Fact]
	public void BoomNoPlaysWhenSoundIsOneAndGoesAfterPointSevenSeconds()
	{
		PlayerPrefs.SetInt("sound", 1);
		GameObject loud = new GameObject("BoomNo");
		loud.AddComponent<BoomNo>().audioNo = loud.AddComponent<AudioSource>();
		GameObject quiet = (GameObject)Object.Instantiate(loud, new Vector3(1f, 0f, 0f), Quaternion.identity);
		// quiet went live under sound 1 but gets its first frame under 0, while loud gets both
		// under 1.
		PlayerPrefs.SetInt("sound", 0);
		Host.Step(0.1f);
		PlayerPrefs.SetInt("sound", 1);
		Host.Add(loud);
		Host.Step(0.1f);

		Assert.False(quiet.GetComponent<AudioSource>().isPlaying);
		Assert.True(loud.GetComponent<AudioSource>().isPlaying);
		// loud's first frame came at 0.2 s, so at 0.8 s it stays and by 0.9 s it is gone.
		Host.Run(0.6f, 0.1f);
		Assert.Contains(loud, Host.Objects);
		Host.Run(0.1f, 0.1f);
		Assert.DoesNotContain(loud, Host.Objects);
	}

	[Fact]
	public void BomBingGoesPointOneSecondsAfterItsFirstFrame()
	{
		BomBing flame = Live<BomBing>(new GameObject("Flame"));
		// Its first frame is at 0.05 s, so at 0.10 s it stays and at 0.16 s, past 0.15, it has
		// gone.
		Host.Step(0.05f);
		Host.Step(0.05f);
		Assert.Contains(flame.gameObject, Host.Objects);
		Host.Step(0.06f);
		Assert.DoesNotContain(flame.gameObject, Host.Objects);
	}

	[Fact]
	public void AutoRotateTurnsByRotationTimesTimeEachFrame()
	{
		CFX_AutoRotate rotate = Live<CFX_AutoRotate>(new GameObject("Rotor"));
		rotate.rotation = new Vector3(0f, 0f, 90f);
		Host.Step(0.5f);
		Host.Step(0.25f);
		// 90 times 0.5 plus 90 times 0.25 gives 67.5 degrees about z.
		Assert.Equal(67.5f, rotate.transform.eulerAngles.z, 3);
	}

	[Fact]
	public void AutodestructGoesOnceItsLastChildIsGone()
	{
		GameObject parent = new GameObject("Effect");
		GameObject child = new GameObject("Part");
		child.transform.SetParent(parent.transform);
		Live<CFX_AutodestructWhenNoChildren>(parent);
		Host.Run(0.3f, 0.1f);
		Assert.Contains(parent, Host.Objects);

		// Host drops the child and cuts its parent link at the end of the next frame, so two
		// frames let the parent find no children and go.
		Object.Destroy(child);
		Host.Run(0.2f, 0.1f);
		Assert.DoesNotContain(parent, Host.Objects);
	}

	[Fact]
	public void RotateCameraOrbitsTheCentreWhileRotating()
	{
		GameObject centre = new GameObject("Centre");
		centre.transform.position = new Vector3(1f, 2f, 3f);
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(1f, 5f, 13f);
		CFX_Demo_RotateCamera orbit = Live<CFX_Demo_RotateCamera>(camera);
		orbit.rotationCenter = centre.transform;
		orbit.speed = 45f;
		// At 45 degrees a second for 2 s, the offset (0, 3, 10) from the centre turns a quarter
		// turn about the vertical to (10, 3, 0), so the camera stands at (11, 5, 3).
		Host.Step(2f);
		Assert.Equal(11f, camera.transform.position.x, 3);
		Assert.Equal(5f, camera.transform.position.y, 3);
		Assert.Equal(3f, camera.transform.position.z, 3);

		CFX_Demo_RotateCamera.rotating = false;
		Host.Step(1f);
		Assert.Equal(11f, camera.transform.position.x, 3);
		Assert.Equal(3f, camera.transform.position.z, 3);
	}

	[Fact]
	public void ShurikenThreadFixPausesEmissionForOneFrame()
	{
		GameObject effect = new GameObject("Effect");
		GameObject child = new GameObject("Sparks");
		child.transform.SetParent(effect.transform);
		ParticleSystem[] systems = { effect.AddComponent<ParticleSystem>(), child.AddComponent<ParticleSystem>() };
		Live<CFX_ShurikenThreadFix>(effect);
		// Emission is off on both systems, the child's included, as soon as the object goes live
		// and before any frame.
		Assert.All(systems, s => Assert.False(s.enableEmission));

		Host.Step(0.1f);
		Assert.All(systems, s => Assert.True(s.enableEmission && s.isPlaying));
	}
}
