// Stand-in for Unity's UnityEngine.UI.Text and UnityEngine.SceneManagement: a text component, and
// scene loads that the engine stand-in carries out at the end of the frame.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) {
			Engine.request = sceneBuildIndex;
		}

		public static Scene GetActiveScene() {
			return new Scene { buildIndex = Engine.scene };
		}
	}
}
