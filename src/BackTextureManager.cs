using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Lives in the Loader scene. Before the game scene opens it bakes the level backdrop into one
	/// texture: the backdrop (a Background on the "BackTexture" layer, inactive until now) picks the
	/// ground of the current level in its Start, then a camera that sees only that layer renders it
	/// into backTexture, the render texture asset the game scene's background quad
	/// (RenderBackground) draws. The loader fills its bar slowly for the game scene to leave time
	/// for this.
	/// </summary>
	public class BackTextureManager : wqLocalSingletonBehaviour<BackTextureManager>
	{
		public Camera backCamera;
		public RenderTexture backTexture;
		public Background background;

		public void StartCreatingTexture()
		{
			StartCoroutine(IE_CreateTexture());
		}

		IEnumerator IE_CreateTexture()
		{
			background.gameObject.SetActive(true);
			// One frame for the backdrop's Start to set the level sprites, then the render at the
			// end of the next frame, after everything has been updated.
			yield return null;
			yield return new WaitForEndOfFrame();

			backCamera.cullingMask = 1 << LayerMask.NameToLayer("BackTexture");
			backCamera.targetTexture = backTexture;
			backCamera.Render();
			backCamera.targetTexture = null;

			background.gameObject.SetActive(false);
		}
	}
}
