using System.Collections.Generic;
using System;

using UnityEngine;
using DG.Tweening;
using System.Collections;

namespace TimeManagerEngine
{
	/// <summary>
	/// Drives pop-up windows through three lists: queued to show, queued to hide, and shown. A
	/// window is in at most one of toShow and showed at a time, and only leaves toHide once it
	/// reports hidden.
	/// </summary>
	public class wqWindowManager : MonoBehaviour
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		// Название обьекта
		[SerializeField]
		string managerName;

		public string ManagerName { get { return managerName; } set { managerName = value; } }

		// Тень позади окна
		public GameObject shadow;

		// Список окошек, которыми управляет менеджер
		[SerializeField]
		wqWindow[] 				windows;

		// Контейнера для окошек
		private float currWindowLayer;
		/// <summary>
		/// Window names must be unique, since Awake adds each with Dictionary.Add and a duplicate
		/// name throws.
		/// </summary>
		private Dictionary<string , wqWindow> allWindows                = new Dictionary<string, wqWindow>();
		/// <summary>
		/// Position in the serialized windows array, which ChangeWndTo uses to decide whether a
		/// change moves forward or backward.
		/// </summary>
		private Dictionary<wqWindow, int>     allWindowsIndex           = new Dictionary<wqWindow, int>();

		private List<wqWindow> toShowWndList                   = new List<wqWindow>();
		private List<wqWindow> toHideWndList                   = new List<wqWindow>();
		private List<wqWindow> showedWndList                   = new List<wqWindow>();

		[SerializeField]
		private float windowLayer           = 900;
		[SerializeField]
		private float offWindowLayer        = -10;

		public wqWindow CurrentWindow { get { return currentWindow; } }
		private wqWindow currentWindow;

		// Флаги анимации
		[SerializeField]
		private bool isShowThenHide;
		[SerializeField]
		private bool isShowHideTogether;
		[SerializeField]
		private bool isGroupAnimation;
		[SerializeField]
		private bool isNeedReverseAnims;

		// Параметры для тени
		private float minShadowAlpha                                = 0;
		/// <summary>
		/// The backdrop fades between these alphas at shadowEffectSpeed per second, so a full
		/// fade-in to 0.4 takes about 0.2 s.
		/// </summary>
		private float maxShadowAlpha                                = 0.4f;

		private Color currShadowColor                               = Color.black;
		private float shadowEffectSpeed                             = 2.0f;
		private tk2dBaseSprite shadowSprite;
		private bool isHidingStarted;


		[SerializeField]
		private ObjectsManager objectsManager;
		[SerializeField]
		private GameObject CollectionFind;
		public StartMessage startMessage;


		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		// Get-SET Методы---------------------------------------------------------------------------------------------------------------------
		private static bool NullWindows(wqWindow w)
		{
			return w == null;
		}

		public bool isGamescene;

		// Пустые ли списки окон?
		public bool isContainersEmpty()
		{
			return (toShowWndList.Count == 0 && toHideWndList.Count == 0 && showedWndList.Count == 0);
		}

		// Нужно ли прятать тень?
		public bool isNeedToHideShadow()
		{
			// True only when the last queued hide is still pending and nothing is shown or about
			// to be, so the backdrop fades as the final window leaves.
			return (toShowWndList.Count == 0 && toHideWndList.Count == 1 && showedWndList.Count == 0); // ОСТОРОЖНО !!! BLACK MAGIC !!! OUTDATED !!! 
		}

		// Проигрывается ли какая нибудь анимация?
		public bool isAnimatePlaying()
		{
			return (toShowWndList.Count != 0 || toHideWndList.Count != 0);
		}

		private void Awake()
		{
			// The next layer handed out starts at the bottom and moves by offWindowLayer per
			// queued show.
			currWindowLayer = windowLayer;
			for (int i=0; i<windows.Length; i++)
			{
				// Если у окна не задано имя, то берем его из имени обьекта у окна
				if (string.IsNullOrEmpty(windows[i].WindowName))
				{
					windows[i].WindowName = windows[i].name;
				}

				// Добавляем все окна в контейнер для быстрого доступа к ним. Доступ к окнам по имени или по индексу в списке окон
				allWindows.Add(windows[i].WindowName, windows[i]);
				allWindowsIndex.Add(windows[i], i);
			}
		}

		private void Update()
		{
			// Only one mode runs per frame; isShowHideTogether takes precedence over
			// isShowThenHide, and the hide-then-show mode is the default.
			if (isShowHideTogether)
			{
				UpdateShowHideTogether();
			}
			else if (isShowThenHide)
			{
				UpdateShowThenHide();
			}
			else
			{
				UpdateHideThenShow();
			}
		}

		// Обновление анимации, когда Показ и скрытие окон выполняется одновременно (показывается следующее окно пока скрывается предыдущее)
		private void UpdateShowHideTogether()
		{
			// Without group animation only the head of each queue is advanced per frame, so
			// windows animate one after another.
			int i = 1;
			if (toShowWndList.Count > 0)
			{
				i = 1;
				if (isGroupAnimation)
				{
					i = toShowWndList.Count;
				}

				for (int k=0; k<i; k++)
				{
					if (toShowWndList[k].IsShowed)
					{
						showedWndList.Add(toShowWndList[k]);
						// Entries are nulled instead of removed so the indices of the loop stay
						// valid; RemoveAll clears them after the loop.
						toShowWndList[k] = null;
						RecalculateLayers();
					}
					else if (!toShowWndList[k].IsAnimatePlaying)
					{
						toShowWndList[k].gameObject.SetActive(true);
						toShowWndList[k].Show();
						currentWindow = toShowWndList[k];
					}
				}

				toShowWndList.RemoveAll(NullWindows);
			}

			if (toHideWndList.Count > 0)
			{
				i = 1;
				if (isGroupAnimation)
				{
					i = toHideWndList.Count;
				}

				for (int k=0; k<i; k++)
				{
					if (toHideWndList[k].IsHidden)
					{
						toHideWndList[k].gameObject.SetActive(false);
						toHideWndList[k] = null;
						// Subtracting the offset gives back the layer slot that ShowWnd took when
						// it queued the window.
						currWindowLayer -= offWindowLayer;
						RecalculateLayers();
					}
					else if (!toHideWndList[k].IsAnimatePlaying)
					{
						toHideWndList[k].Hide();
					}
				}

				// Удаление всех пустых ссылок из контейнера
				toHideWndList.RemoveAll(NullWindows);
			}

			// This mode also deactivates the backdrop at once, before the fade coroutine runs.
			if (shadow != null && isNeedToHideShadow())
			{
				shadow.SetActive(false);
				StartCoroutine("ShadowHiding");
			}
		}

		// Обновление анимации, когда показ всегда следует после скрытия (если есть скрываемое окно, то оно скрывается после чего показывается следующее)
		private void UpdateShowThenHide()
		{
			int i = 1;
			if (toShowWndList.Count > 0)
			{
				i = 1;
				if (isGroupAnimation)
				{
					i = toShowWndList.Count;
				}

				for (int k=0; k<i; k++)
				{
					if (toShowWndList[k].IsShowed)
					{
						showedWndList.Add(toShowWndList[k]);
						toShowWndList[k] = null;
						RecalculateLayers();
					}
					else if (!toShowWndList[k].IsAnimatePlaying)
					{
						toShowWndList[k].gameObject.SetActive(true);
						toShowWndList[k].Show();
						currentWindow = toShowWndList[k];
					}
				}

				toShowWndList.RemoveAll(NullWindows);
			}
			else if (toHideWndList.Count > 0)
			{
				i = 1;
				if (isGroupAnimation)
				{
					i = toHideWndList.Count;
				}

				for (int k=0; k<i; k++)
				{
					if (toHideWndList[k].IsHidden)
					{
						toHideWndList[k].gameObject.SetActive(false);
						toHideWndList[k] = null;
						currWindowLayer -= offWindowLayer;
						RecalculateLayers();
					}
					else if (!toHideWndList[k].IsAnimatePlaying)
					{
						toHideWndList[k].Hide();
					}
				}

				toHideWndList.RemoveAll(NullWindows);
			}

			if (shadow != null && isNeedToHideShadow())
			{
				StartCoroutine("ShadowHiding");
			}
		}

		// Обновление анимации, когда скрытие всегда следует после показа (если есть показываемое окно, то оно показывается после чего скрывается предыдущее)
		private void UpdateHideThenShow()
		{
			int i = 1;
			// In this mode shows wait until the hide queue is empty.
			if (toHideWndList.Count > 0)
			{
				i = 1;
				if (isGroupAnimation)
				{
					i = toHideWndList.Count;
				}

				for (int k=0; k<i; k++)
				{
					if (toHideWndList[k].IsHidden)
					{
						toHideWndList[k].gameObject.SetActive(false);
						toHideWndList[k] = null;
						currWindowLayer -= offWindowLayer;
						RecalculateLayers();
					}
					else if (!toHideWndList[k].IsAnimatePlaying)
					{
						toHideWndList[k].Hide();
					}
				}

				toHideWndList.RemoveAll(NullWindows);
			}
			else if (toShowWndList.Count > 0)
			{
				i = 1;
				if (isGroupAnimation)
				{
					i = toShowWndList.Count;
				}

				for (int k=0; k<i; k++)
				{
					if (toShowWndList[k].IsShowed)
					{
						showedWndList.Add(toShowWndList[k]);
						toShowWndList[k] = null;
						RecalculateLayers();
					}
					else if (!toShowWndList[k].IsAnimatePlaying)
					{
						toShowWndList[k].gameObject.SetActive(true);
						toShowWndList[k].Show();
						currentWindow = toShowWndList[k];
					}
				}

				toShowWndList.RemoveAll(NullWindows);
			}

			if (shadow != null && isNeedToHideShadow())
			{
				StartCoroutine("ShadowHiding");
			}
		}


		// ------------------------------
		// 	AUXULARY METHODS
		// ------------------------------
		// Перерасчет "слоя" для каждого окна
		private void RecalculateLayers()
		{
			// Restacks shown windows in list order, so the most recently shown window gets the
			// largest offset from windowLayer.
			float layer = windowLayer;
			for( int i=0; i<showedWndList.Count; i++ )
			{
				showedWndList[i].SetLayer(layer);
				layer += offWindowLayer;
			}
		}


		// ------------------------------
		// 	 USEFUL METHODS
		// ------------------------------
		// Показать окно
		public void ShowWnd(wqWindow wnd, bool isAnimated = true, bool isReverse = false, bool showShadow = true)
		{
			currentWindow = null;

			// The layer is set before the duplicate checks, so a rejected call still moves the
			// window to the current slot.
			wnd.SetLayer(currWindowLayer);

			if (toShowWndList.Contains(wnd)) 		                       return;
			// A window that is shown and not being hidden is ignored; one being hidden can be
			// queued to show again.
			if (showedWndList.Contains(wnd) && !toHideWndList.Contains(wnd)) return;
			if (wnd.IsAnimatePlaying && isShowHideTogether) 	           return;

			wnd.IsAnimated = isAnimated;
			// The reverse clip is used only if the manager allows reverse animations.
			wnd.IsReverse = (isReverse && isNeedReverseAnims);

			toShowWndList.Add(wnd); 
			currWindowLayer += offWindowLayer;

			if (showShadow && shadow != null && (!shadow.activeSelf || isHidingStarted))
			{
				StartCoroutine("ShadowShowing");
				// The backdrop is placed one unit behind the base window layer.
				shadow.transform.position = new Vector3(0,0, windowLayer + 1);
			}
			else if (!showShadow && shadow != null){ StartCoroutine("ShadowHiding"); }
		}


		// Показать окно по имени
		public void ShowWnd(string wndName, bool isAnimated = true, bool isReverse = false, bool showShadow = true)
		{
			if (allWindows.ContainsKey(wndName))
			{
				ShowWnd(allWindows[wndName], isAnimated, isReverse, showShadow);
			}
			else
			{
				Debug.Log("Cant find window with name " + wndName);
			}
		}

		// Скрыть окно
		public void HideWnd(wqWindow wnd, bool isAnimated = true, bool isReverse = false)
		{
			currentWindow = null;

			if (toHideWndList.Contains(wnd)) 					return;
			// Hiding a window that is not yet shown cancels its pending show and gives back its layer
			// slot; one whose show has started is queued to hide once its show animation ends.
			if (!showedWndList.Contains(wnd)) 
			{
				if (toShowWndList.Contains(wnd))
				{
					toShowWndList.Remove(wnd);
					if (wnd.IsHidden) currWindowLayer -= offWindowLayer;
					else { wnd.IsAnimated = isAnimated; wnd.IsReverse = (isReverse && isNeedReverseAnims); toHideWndList.Add(wnd); }
				}
				return;
			}
			// A shown window whose animation is still playing is left as it is; the call is
			// dropped, not queued.
			if (wnd.IsAnimatePlaying) 							return;

			wnd.IsAnimated = isAnimated;
			wnd.IsReverse = (isReverse && isNeedReverseAnims);
			showedWndList.Remove(wnd);
			toHideWndList.Add(wnd);
		}

		// Скрыть окно по имени
		public void HideWnd(string wndName, bool isAnimated = true, bool isReverse = false)
		{
			if (allWindows.ContainsKey(wndName))
			{
				HideWnd(allWindows[wndName], isAnimated, isReverse);
			}
		}

		// Скрыть все окна, которыми управляет менеджер
		public void HideAll(bool isAnimated = true)
		{
			// Pending shows are dropped and give back their layer slots; a window whose show has
			// started (and is not already hiding) is hidden with the shown ones.
			foreach (wqWindow item in toShowWndList)
			{
				if (item.IsHidden || toHideWndList.Contains(item)) currWindowLayer -= offWindowLayer;
				else showedWndList.Add(item);
			}
			toShowWndList.Clear();
			foreach (wqWindow item in showedWndList)
			{
				item.IsAnimated = isAnimated;
				toHideWndList.Add(item);
			}
			showedWndList.Clear();
		}

		// Скрыть текущее окно и показать новое по его ссылке
		public void ChangeWndTo(wqWindow wnd	, bool isAnimatedHide = true	, bool isAnimatedShow = true	, bool showShadow = true)
		{
			int currIndex = -1;
			if (showedWndList.Count > 0)
			{
				// The current window is the last one shown; its array index is compared with the
				// target's to choose the direction.
				currIndex = allWindowsIndex[showedWndList[showedWndList.Count - 1]];
			}
			if (allWindowsIndex[wnd] > currIndex)
			{
				// Двигаемся вперед по порядку в списке окон
				if (currIndex != -1)
				{
					HideWnd(showedWndList[showedWndList.Count - 1], isAnimatedHide);
				}

				ShowWnd(wnd, isAnimatedShow, false, showShadow);
			}
			else
			{
				// Двигаемся назад по порядку в списке окон
				HideWnd(showedWndList[showedWndList.Count - 1], isAnimatedHide, true);

				ShowWnd(wnd, isAnimatedShow, true, showShadow);
			}
		}

		// Скрыть текущее окно и показать новое по его имени
		public void ChangeWndTo(string wndName	, bool isAnimatedHide = true	, bool isAnimatedShow = true	, bool showShadow = true)
		{
			if (allWindows.ContainsKey(wndName))
			{
				ChangeWndTo(allWindows[wndName], isAnimatedHide, isAnimatedShow, showShadow);
			}
		}
		// Анимация показа тени
		private IEnumerator ShadowShowing()
		{
			shadow.SetActive(true);
			// Stops a running fade-out by name, so it can neither undo this fade nor switch the
			// backdrop off.
			StopCoroutine("ShadowHiding");
			isHidingStarted = false;
			shadowSprite = shadow.GetComponent<tk2dBaseSprite>();

			currShadowColor = shadowSprite.color;
			// Exact equality ends the loop because Mathf.Min clamps the alpha to exactly
			// maxShadowAlpha.
			while (!currShadowColor.a.Equals(maxShadowAlpha))
			{
				currShadowColor.a = Mathf.Min(maxShadowAlpha, currShadowColor.a + shadowEffectSpeed*Time.deltaTime);
				shadowSprite.color = currShadowColor;
				yield return null;
			}
		}

		// Анимация скрытия тени
		private IEnumerator ShadowHiding()
		{
			// Keeps several callers in the same frame from starting overlapping fades.
			if (isHidingStarted)
			{
				yield break;
			}

			isHidingStarted = true;
			StopCoroutine("ShadowShowing");
			shadowSprite = shadow.GetComponent<tk2dBaseSprite>();
			currShadowColor = shadowSprite.color;
			while (!currShadowColor.a.Equals(minShadowAlpha))
			{
				currShadowColor.a = Mathf.Max(minShadowAlpha, currShadowColor.a - shadowEffectSpeed*Time.deltaTime);
				shadowSprite.color = currShadowColor;
				yield return null;
			}

			shadow.SetActive(false);
			isHidingStarted = false;
		}

		public void FindItem()
		{
		}
	}
}
