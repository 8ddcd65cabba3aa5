// Stands in for the Loader scene file: the loading screen whose bar fills while the next scene loads, and the game scene's background baker.
using System.Linq;
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static class Loader
	{
		/// <summary>
		/// The grounds Background picks by level range, each with its top image.
		/// </summary>
		private static readonly string[] Grounds = { "ground_6", "ground_7", "ground_8", "ground_9", "ground_10" };

		public static void Build()
		{
			MainCamera();

			// The loading screen: the bar's renderer stays off until the first step fills it.
			TimeManagerEngine.Loader loader = Obj<TimeManagerEngine.Loader>("Loader");
			Obj<tk2dSprite>("Background", loader.transform);
			Label("LoadingLabel", loader.transform, "loading_txt_loading");
			loader.progress = Obj<tk2dUIProgressBar>("ProgressBar", loader.transform);
			loader.progressRender = Obj<MeshRenderer>("Bar", loader.progress.transform);

			BuildBackTextureManager();
		}

		/// <summary>
		/// The baker: its camera, the render texture the game scene draws, and the backdrop on the
		/// BackTexture layer, inactive until the bake.
		/// </summary>
		private static void BuildBackTextureManager()
		{
			BackTextureManager baker = Obj<BackTextureManager>("BackTextureManager");
			baker.backCamera = Obj<Camera>("BackCamera", baker.transform);
			baker.backCamera.orthographic = true;
			baker.backCamera.enabled = false;
			baker.backTexture = new RenderTexture(2048, 1536, 24);

			int layer = LayerMask.NameToLayer("BackTexture");
			Background background = Obj<Background>("Background", baker.transform);
			baker.background = background;
			background.backAtlas = Atlas("BackgroundAtlas", Grounds.Concat(Grounds.Select(g => g.Replace("ground_", "ground_top_"))).ToArray());
			background.backSprite = Obj<tk2dSprite>("Ground", background.transform);
			background.topImageSprite = Obj<tk2dSprite>("GroundTop", background.transform);
			background.m_ParticlesPack01 = Obj("ParticlesPack01", background.transform);
			background.m_ParticlesPack02 = Obj("ParticlesPack02", background.transform);
			background.m_ParticlesPack03 = Obj("ParticlesPack03", background.transform);
			background.m_ParticlesPack04 = Obj("ParticlesPack04", background.transform);
			foreach (Transform t in background.GetComponentsInChildren<Transform>(true))
				t.gameObject.layer = layer;
			foreach (GameObject pack in new[] { background.m_ParticlesPack01, background.m_ParticlesPack02, background.m_ParticlesPack03, background.m_ParticlesPack04 })
			{
				pack.AddComponent<ParticleSystem>();
				pack.SetActive(false);
			}
			background.gameObject.SetActive(false);
		}
	}
}
