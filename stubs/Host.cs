// Stand-in for the Unity engine: the host's loop. It keeps the live objects, sends their messages,
// resumes coroutines, reports triggers frame by frame and carries out Destroy at each frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double time;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		static int frame;
		static double time;

		/// <summary>
		/// The live objects, in the order they went live.
		/// </summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// Makes an object and its children live: each script gets Awake, then OnEnable. Prefabs the
		/// host builds stay dormant until they are added or instantiated.
		/// </summary>
		public static void Add(GameObject gameObject)
		{
			objects.Add(gameObject);
			foreach (MonoBehaviour behaviour in gameObject.Scripts())
			{
				Send(behaviour, "Awake");
				Send(behaviour, "OnEnable");
			}
			foreach (Transform child in gameObject.transform.children.ToList())
				Add(child.gameObject);
		}

		/// <summary>
		/// One frame: triggers, Start (once) and Update, due coroutines, then the frame's Destroys.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			Touch();
			foreach (GameObject gameObject in objects.ToList())
				foreach (MonoBehaviour behaviour in gameObject.Scripts())
				{
					if (started.Add(behaviour))
						Send(behaviour, "Start");
					Send(behaviour, "Update");
				}
			foreach (Routine routine in routines.ToList())
				if (frame >= routine.frame && time >= routine.time)
				{
					routines.Remove(routine);
					Resume(routine.owner, routine.steps);
				}
			foreach (GameObject gameObject in doomed)
				Remove(gameObject);
			doomed.Clear();
		}

		/// <summary>
		/// Steps frames of deltaTime until seconds have passed.
		/// </summary>
		public static void Run(float seconds, float deltaTime)
		{
			for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
				Step(deltaTime);
		}

		/// <summary>
		/// Empties the scene, the clock and PlayerPrefs, for a test to start afresh.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			started.Clear();
			doomed.Clear();
			touching.Clear();
			frame = 0;
			time = 0;
			Time.deltaTime = 0;
			PlayerPrefs.DeleteAll();
		}

		internal static void Doom(GameObject gameObject)
		{
			doomed.Add(gameObject);
		}

		/// <summary>
		/// Runs a coroutine to its next yield: null waits for the next frame, WaitForSeconds for that
		/// much frame time as well.
		/// </summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator steps)
		{
			if (steps.MoveNext())
				routines.Add(new Routine { owner = owner, steps = steps, frame = frame + 1, time = time + ((steps.Current as WaitForSeconds)?.seconds ?? 0f) });
		}

		/// <summary>
		/// Calls the script's own method of that name, private or public, if it has one.
		/// </summary>
		internal static object Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return method?.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Live objects with a Collider2D overlap when they are less than a cell apart on x and on y;
		/// both hear OnTriggerEnter2D on the frame they come to overlap.
		/// </summary>
		static void Touch()
		{
			List<GameObject> bodies = objects.Where(o => o.GetComponent<Collider2D>() != null).ToList();
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Vector3 a = bodies[i].transform.position, b = bodies[j].transform.position;
					if (Math.Abs(a.x - b.x) < 1f && Math.Abs(a.y - b.y) < 1f && now.Add((bodies[i], bodies[j])) && !touching.Contains((bodies[i], bodies[j])))
					{
						Tell(bodies[i], bodies[j]);
						Tell(bodies[j], bodies[i]);
					}
				}
			touching = now;
		}

		static void Tell(GameObject gameObject, GameObject other)
		{
			foreach (MonoBehaviour behaviour in gameObject.Scripts())
				Send(behaviour, "OnTriggerEnter2D", other.GetComponent<Collider2D>());
		}

		/// <summary>
		/// The object and its children leave the scene and their coroutines stop.
		/// </summary>
		static void Remove(GameObject gameObject)
		{
			gameObject.transform.SetParent(null);
			foreach (Transform gone in gameObject.GetComponentsInChildren<Transform>())
			{
				objects.Remove(gone.gameObject);
				routines.RemoveAll(r => r.owner.gameObject == gone.gameObject);
			}
		}
	}
}
