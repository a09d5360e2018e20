// Stand-in for Unity's UI, AI and scene modules: UI.Text/Image/Slider, AI.NavMeshAgent and
// SceneManagement.SceneManager/Scene, with only what the game's scripts call.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform => GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace UnityEngine.AI
{
	// Walks its object straight toward the destination, on the level, at its speed until within stoppingDistance.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 destination;
		bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return hasDestination = true;
		}

		void Update()
		{
			Vector3 way = destination - transform.position;
			way.y = 0;
			float distance = way.magnitude;
			if (hasDestination && distance > stoppingDistance)
				transform.position += way.normalized * Mathf.Clamp(speed * Time.deltaTime, 0, distance);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	// LoadScene takes effect at the end of the frame, when the host builds the new scene.
	public static class SceneManager
	{
		static int active;
		internal static int pending = -1;

		public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
		public static Scene GetActiveScene() => new Scene { buildIndex = active };

		internal static void Loaded(int buildIndex)
		{
			active = buildIndex;
			pending = -1;
		}
	}
}
