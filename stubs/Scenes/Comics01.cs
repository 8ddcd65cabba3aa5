// Stands in for the Comics01 scene file: the intro comic, a strip of panels that Next scrolls through.
using UnityEngine;
using TimeManagerEngine;
using static Scenes.SceneBuilder;

namespace Scenes
{
	public static class Comics01
	{
		/// <summary>
		/// The strip's panels, each with its caption; ComicsManager scrolls by the gap between the first two.
		/// </summary>
		private const int PanelCount = 4;
		private const float PanelGap = 1600f;

		public static void Build()
		{
			MainCamera();

			ComicsManager comics = Obj<ComicsManager>("Comics");
			Transform root = comics.transform;

			// The strip: panel 0 at the holder's origin, each next one a gap to the right.
			GameObject holder = Obj("Panels", root);
			Set(comics, "panelsHolder", holder);
			GameObject[] panels = new GameObject[PanelCount];
			tk2dTextMesh caption = null;
			for (int i = 0; i < PanelCount; i++)
			{
				string number = (i + 1).ToString("00");
				panels[i] = Obj("Panel" + number, holder.transform, PanelGap * i, 0);
				Obj<tk2dSprite>("Picture", panels[i].transform);
				caption = Label("Text", panels[i].transform, "comics01_txt_" + number);
			}
			Set(comics, "panels", panels);
			Set(comics, "lastTextMesh", caption);

			// The bottom panel with the Next button.
			Transform panel = ShadowAndBottomPanel(comics, root);
			Button("NextButton", panel, comics, "OnButton_Next", "comics_btn_next");

			// The scene's window manager holds no window: a profile is always chosen in the main menu first.
			wqWindowManager windows = Obj<wqWindowManager>("WindowManager", root);
			windows.ManagerName = "Comics";
			tk2dSprite shadow = Obj<tk2dSprite>("Shadow", windows.transform);
			shadow.color = new Color(0, 0, 0, 0);
			shadow.gameObject.SetActive(false);
			windows.shadow = shadow.gameObject;
			Set(windows, "windows", new wqWindow[0]);
			Fill(windows);
			Set(comics, "windowManager", windows);
		}

	}
}
