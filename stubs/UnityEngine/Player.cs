// Stand-in for the Unity engine: the player, as a standalone build with a text screen.
// Player is the frame loop that Unity runs the scripts with; the host registers the levels and presses the keys.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode { Space, Mouse0 }
	public enum RuntimePlatform { WindowsEditor, LinuxPlayer }
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public struct Resolution
	{
		public int width, height;
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public static class Input
	{
		public static bool gSpace, gMouse;	// held by the host

		public static bool GetKey(KeyCode nKey)
		{
			return nKey == KeyCode.Space ? gSpace : gMouse;
		}
	}

	// a stand-in display with a fixed list of modes
	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 600;
		public static Resolution[] resolutions = { new Resolution { width = 640, height = 480 }, new Resolution { width = 800, height = 600 }, new Resolution { width = 1024, height = 768 } };

		public static void SetResolution(int nWidth, int nHeight, bool nFullScreen)
		{
			width = nWidth;
			height = nHeight;
		}
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Debug
	{
		public static void Log(object nMessage)
		{
			Player.gConsole.Add("" + nMessage);
		}
	}

	public static class Application
	{
		public static string absoluteURL { get { return ""; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// takes effect at the end of the frame
		public static void LoadLevel(string nName)
		{
			Debug.Log("LoadLevel " + nName);
			Player.pNextLevel = nName;
		}

		public static void OpenURL(string nUrl)
		{
			Debug.Log("OpenURL " + nUrl);
		}
	}

	// kept in memory for the run
	public static class PlayerPrefs
	{
		static Dictionary<string, string> pPrefs = new Dictionary<string, string>();

		public static bool HasKey(string nKey)
		{
			return pPrefs.ContainsKey(nKey);
		}

		public static string GetString(string nKey)
		{
			return pPrefs.GetValueOrDefault(nKey, "");
		}

		public static void SetString(string nKey, string nValue)
		{
			pPrefs[nKey] = nValue;
		}
	}

	// an HTTP GET in the background, through the http_proxy setting
	public class WWW
	{
		Task<string> pReply;

		public WWW(string nUrl)
		{
			pReply = Task.Run(async () =>
			{
				try
				{
					using (HttpClient nClient = new HttpClient()) return await nClient.GetStringAsync(nUrl);
				}
				catch (Exception)
				{
					return "";
				}
			});
		}

		public bool isDone { get { return pReply.IsCompleted; } }
		public string data { get { return isDone ? pReply.Result : ""; } }

		public static string EscapeURL(string nText)
		{
			return Uri.EscapeDataString(nText);
		}
	}

	public class WWWForm
	{
		Dictionary<string, string> pFields = new Dictionary<string, string>();

		public void AddField(string nName, string nValue)
		{
			pFields[nName] = nValue;
		}

		public void AddField(string nName, int nValue)
		{
			AddField(nName, "" + nValue);
		}
	}

	// draws as lines of text: labels, [buttons], [text field_], (texture WxH)
	public static class GUI
	{
		public static GUISkin skin;
		public static string gClick;	// the text of the button under this frame's click, set by the host
		public static string gTyped;	// what the player typed into the text field, set by the host

		public static void Label(Rect nRect, string nText, string nStyle = null)
		{
			if (!string.IsNullOrEmpty(nText)) Player.pDrawn.AppendLine(nStyle == "ActiveButton" ? "> " + nText + " <" : nText);
		}

		// the click goes to the first button drawn with its text, else to the full-screen button
		public static bool Button(Rect nRect, string nText, string nStyle = null)
		{
			Label(nRect, nText == "" ? "" : "[" + nText + "]");
			if (gClick == null || (nText != gClick && nText != "")) return false;
			gClick = null;
			return true;
		}

		public static void DrawTexture(Rect nRect, Texture nTexture)
		{
			Label(nRect, "(" + nTexture.name + " " + (int)nRect.width + "x" + (int)nRect.height + ")");
		}

		// what was typed replaces the field's text once; the script keeps it from then on
		public static string TextField(Rect nRect, string nText)
		{
			nText = gTyped ?? nText;
			gTyped = null;
			Label(nRect, "[" + nText + "_]");
			return nText;
		}

		public static void SetNextControlName(string nName)
		{
		}

		public static void FocusControl(string nName)
		{
		}
	}

	public static class Player
	{
		public static Dictionary<string, Action> gLevels = new Dictionary<string, Action>();	// filled by the host
		public static Func<Vector3, float> gGround = p => 0;	// the height of the ground under a point
		public static List<string> gConsole = new List<string>();
		public static string gScreen = "";	// what OnGUI drew last frame
		internal static List<GameObject> pRoots = new List<GameObject>();
		internal static List<Object> pDoomed = new List<Object>();
		internal static StringBuilder pDrawn = new StringBuilder();
		internal static string pNextLevel;
		static List<MonoBehaviour> pUnstarted = new List<MonoBehaviour>();
		static bool pLoading;
		static HashSet<(Collider, Collider)> pTouching = new HashSet<(Collider, Collider)>();
		static HashSet<string> pErrors = new HashSet<string>();
		static Dictionary<(Type, string), MethodInfo> pMethods = new Dictionary<(Type, string), MethodInfo>();

		// destroys the old level's objects and builds the new one: Awake on all, Start before the first frame
		public static void LoadLevel(string nName)
		{
			new List<GameObject>(pRoots).ForEach(Kill);
			pUnstarted.Clear();
			pLoading = true;
			gLevels[nName]();
			pLoading = false;
			Awaken(Find<Component>());
		}

		// a prefab is kept out of the level: the loop does not run it
		public static GameObject Prefab(GameObject nObject)
		{
			pRoots.Remove(nObject);
			return nObject;
		}

		// every live component of type T in the level
		public static List<T> Find<T>() where T : Component
		{
			List<T> nFound = new List<T>();
			void Walk(Transform t)
			{
				foreach (Component c in t.gameObject.pComponents) if (c is T && !c.pDestroyed) nFound.Add((T)c);
				t.pChildren.ForEach(Walk);
			}
			pRoots.ForEach(o => Walk(o.transform));
			return nFound;
		}

		internal static void Awaken(List<Component> nComponents)
		{
			if (pLoading) return;
			foreach (Component c in nComponents)
			{
				if (c is MonoBehaviour)
				{
					pUnstarted.Add((MonoBehaviour)c);
					Call(c, "Awake");
				}
			}
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> nStarting = pUnstarted;
			pUnstarted = new List<MonoBehaviour>();
			nStarting.ForEach(c => Call(c, "Start"));
			List<MonoBehaviour> nScripts = Find<MonoBehaviour>();
			nScripts.ForEach(c => Call(c, "FixedUpdate"));
			Simulate(Time.deltaTime);
			nScripts.ForEach(c => Call(c, "Update"));
			nScripts.ForEach(c => Call(c, "LateUpdate"));
			nScripts.ForEach(c => Call(c, "OnGUI"));	// the input event
			GUI.gClick = null;
			pDrawn.Clear();
			nScripts.ForEach(c => Call(c, "OnGUI"));	// the repaint
			gScreen = pDrawn.ToString();
			List<Object> nDoomed = pDoomed;
			pDoomed = new List<Object>();
			nDoomed.ForEach(Kill);
			if (pNextLevel != null)
			{
				string nLevel = pNextLevel;
				pNextLevel = null;
				LoadLevel(nLevel);
			}
		}

		// runs a script's method, if it has one, as Unity does: an exception is printed once and the game goes on
		static void Call(Component nScript, string nMethod, params object[] nArgs)
		{
			Type t = nScript.GetType();
			if (!pMethods.TryGetValue((t, nMethod), out MethodInfo m))
			{
				pMethods[(t, nMethod)] = m = t.GetMethod(nMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (m == null || nScript.pDestroyed || (nArgs.Length == 0 && !((Behaviour)nScript).enabled)) return;
			try
			{
				m.Invoke(nScript, nArgs);
			}
			catch (TargetInvocationException e)
			{
				string nError = e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + t.Name + "." + nMethod;
				if (pErrors.Add(nError)) Debug.Log(nError);
			}
		}

		// moves the rigidbodies (gravity, the ground, at most 7 rad/s of spin), then sends OnTriggerEnter
		static void Simulate(float nFrame)
		{
			foreach (Rigidbody b in Find<Rigidbody>())
			{
				b.velocity += Physics.gravity * nFrame;
				if (b.angularVelocity.magnitude > 7) b.angularVelocity = b.angularVelocity.normalized * 7;
				Vector3 p = b.transform.position + b.velocity * nFrame;
				float nGround = gGround(p);
				if (p.y < nGround)
				{
					p.y = nGround;
					b.velocity.y = Math.Max(b.velocity.y, 0);
				}
				b.transform.position = p;
				b.transform.rotation = Quaternion.AngleAxis(b.angularVelocity.magnitude * nFrame * Mathf.Rad2Deg, b.angularVelocity.normalized) * b.transform.rotation;
			}
			List<Collider> nColliders = Find<Collider>();
			List<Vector3> nAt = nColliders.ConvertAll(c => c.transform.position);
			HashSet<(Collider, Collider)> nTouching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < nColliders.Count; i++)
			{
				for (int j = i + 1; j < nColliders.Count; j++)
				{
					Collider a = nColliders[i], b = nColliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (nAt[i] - nAt[j]).magnitude < a.radius + b.radius)
					{
						nTouching.Add((a, b));
						if (!pTouching.Contains((a, b)))
						{
							a.gameObject.pComponents.ForEach(c => { if (c is MonoBehaviour) Call(c, "OnTriggerEnter", b); });
							b.gameObject.pComponents.ForEach(c => { if (c is MonoBehaviour) Call(c, "OnTriggerEnter", a); });
						}
					}
				}
			}
			pTouching = nTouching;
		}

		// a copy of the object with its children and components, their references into it pointing at the copy's own parts
		internal static Object Copy(Object nOriginal, Vector3 nPosition, Quaternion nRotation)
		{
			Dictionary<Object, Object> nCopies = new Dictionary<Object, Object>();
			GameObject nObject = nOriginal as GameObject ?? ((Component)nOriginal).gameObject;
			GameObject nCopy = Copy(nObject, nCopies);
			foreach (Object c in nCopies.Values)
			{
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) is Object v && nCopies.TryGetValue(v, out Object nMine)) f.SetValue(c, nMine);
					}
				}
			}
			nCopy.transform.pParent = null;
			nCopy.transform.position = nPosition;
			nCopy.transform.rotation = nRotation;
			pRoots.Add(nCopy);
			List<Component> nParts = new List<Component>();
			foreach (Object c in nCopies.Values) if (c is Component) nParts.Add((Component)c);
			Awaken(nParts);
			return nCopies[nOriginal];
		}

		static GameObject Copy(GameObject nObject, Dictionary<Object, Object> nCopies)
		{
			GameObject nCopy = (GameObject)nObject.Clone();
			nCopies[nObject] = nCopy;
			nCopy.pComponents = nObject.pComponents.ConvertAll(c => (Component)(nCopies[c] = c.Clone()));
			((Transform)nCopies[nObject.transform]).pChildren = nObject.transform.pChildren.ConvertAll(t => { Copy(t.gameObject, nCopies); return (Transform)nCopies[t]; });
			return nCopy;
		}

		static void Kill(Object nObject)
		{
			nObject.pDestroyed = true;
			GameObject o = nObject as GameObject;
			if (ReferenceEquals(o, null)) return;
			if (o.transform.pParent) o.transform.pParent.pChildren.Remove(o.transform); else pRoots.Remove(o);
			Mark(o);
		}

		static void Mark(GameObject nObject)
		{
			nObject.pDestroyed = true;
			nObject.pComponents.ForEach(c => c.pDestroyed = true);
			nObject.transform.pChildren.ForEach(t => Mark(t.gameObject));
		}
	}
}
