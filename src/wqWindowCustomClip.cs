/*
 * Animates a window's show and hide from wqCustomClip curves. Show and Hide call the base versions
 * first. They then pick one of four clips from IsAlternateAnims and IsReverse and, when animated,
 * run a coroutine that adds curve values to the default position, scale and rotation each frame
 * and sets the opacity alpha. When actionpanel is on, Update holds the action panel below the top
 * line and keeps the parent inside the camera's horizontal edges found at Start.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace TimeManagerEngine
{
	public class wqWindowCustomClip : wqWindow
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		public Transform TopPanelLine;
		public Transform ActionPanel;
		public bool actionpanel;


		/// <summary>
		/// World-space edges of the main camera view, set once at Start, so later camera moves are
		/// not seen.
		/// </summary>
		private float xMin;
		private float xMax;
		private float yMin;
		private float yMax;

		public tk2dTiledSprite background;

		// Клипы анимации
		[SerializeField]
		private wqCustomClip animShowClip;
		// Клипы анимации
		[SerializeField]
		private wqCustomClip animHideClip;
		// Клипы анимации (реверсная анимация)
		[SerializeField]
		private wqCustomClip animShowReverseClip;
		// Клипы анимации (реверсная анимация)
		[SerializeField]
		private wqCustomClip animHideReverseClip;

		// Клипы альтернативной анимации
		[SerializeField]
		private wqCustomClip altAnimShowClip;
		// Клипы альтернативной анимации
		[SerializeField]
		private wqCustomClip altAnimHideClip;
		// Клипы альтернативной анимации (реверсная анимация)
		[SerializeField]
		private wqCustomClip altAnimShowReverseClip;
		// Клипы альтернативной анимации (реверсная анимация)
		[SerializeField]
		private wqCustomClip altAnimHideReverseClip;








		
		// Компонент прозрачности
		private tk2dOpacityAdapter opacityAdapter;
		
		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		protected override void Awake()
		{
			// Base setup runs first; the opacity adapter is optional, and without it alpha is left
			// alone.
			base.Awake();
		
			// Ищем ссылки на компоненты
			opacityAdapter = GetComponent<tk2dOpacityAdapter>();
		}

		void Start()
		{
			CameraBorders();
		}

		// ------------------------------
		// 	SNIPPETS METHODS
		// ------------------------------
		public override void SetLayer(float layer)
		{
			// Only world z changes; the manager passes values stepped by offWindowLayer per
			// stacked window.
			Vector3 temp = transform.position;
			temp.z = layer;
			transform.position = temp;
		}

		// ------------------------------
		// 	INTERFACE METHODS
		// ------------------------------
		public override void Show()
		{
			base.Show();
			
			// Выбор нужного клипа анимации в зависимости от флагов
			wqCustomClip showClip = null;
			
			// Альтернативная или обычная анимация
			if (IsAlternateAnims)
			{
				showClip = altAnimShowClip;
			}
			else
			{
				showClip = animShowClip;
			}
			
			// Реверс анимации (нормальная или альтернативная анимация)
			if (IsReverse && IsAlternateAnims)
			{
				// Reverse overrides the pick above, so both flags together give
				// altAnimShowReverseClip.
				showClip = altAnimShowReverseClip;
			}
			else if(IsReverse)
			{
				// If IsAnimated is false or the chosen clip is null, nothing starts here and this
				// class calls no start or finish hook.
				showClip = animShowReverseClip;
			}
			
			// Если нужно проиграем анимацию показа окна
			if (IsAnimated && showClip != null)
			{
				// Stopping every coroutine cuts off a running hide, so two coroutines never move
				// the transform at once; the cut-off one never reaches its finish hook.
				StopAllCoroutines();
				
				StartCoroutine(ShowWindow(showClip));
			}
		}
		
		public override void Hide()
		{
			base.Hide();
			
			// Выбор нужного клипа анимации в зависимости от флагов
			wqCustomClip hideClip = null;
			
			// Альтернативная или обычная анимация
			if (IsAlternateAnims)
			{
				hideClip = altAnimHideClip;
			}
			else
			{
				hideClip = animHideClip;
			}
			
			// Реверс анимации (нормальная или альтернативная анимация)
			if (IsReverse && IsAlternateAnims)
			{
				hideClip = altAnimHideReverseClip;
			}
			else if(IsReverse)
			{
				hideClip = animHideReverseClip;
			}
			
			// Если нужно проиграем анимацию скрытия окна
			if (IsAnimated && hideClip != null)
			{
				StopAllCoroutines();
				
				StartCoroutine(HideWindow(hideClip));
			}
		}
		
		// ------------------------------
		// 	MAIN METHODS
		// ------------------------------
		// Показ окна
		private IEnumerator ShowWindow(wqCustomClip animClip)
		{
			OnStartShow();
			
			Vector3 position = defaultPos;
			Vector3 scale = defaultScale;
			Vector3 rotation = defaultRotation;
			
			// Time is advanced before each sample, so the first frame reads the curves at
			// deltaTime. Example: clip length 0.5, frames of 0.2 give 0.2, 0.4, 0.6, and the loop
			// ends after the 0.6 frame, past the last key. A clip with no keys has length 0 and
			// finishes at once.
			float animTime = 0;
			while(!animClip.IsAnimFinished(animTime))
			{
				animTime += Time.deltaTime;
				
				// Curves hold offsets from the defaults; an axis with no curve adds zero and stays
				// at its default.
				position = defaultPos + animClip.GetPosition(animTime);
				scale = defaultScale + animClip.GetScale(animTime);
				rotation = defaultRotation + animClip.GetEulerAngles(animTime);
				
				transform.localPosition = position;
				transform.localScale = scale;
				transform.localEulerAngles = rotation;
				
				// Если есть компонент прозрачности, меняем его
				if (opacityAdapter != null)
				{
					// Only alpha matters here; GetAlphaValue keeps it within 0..1 and gives 1 when
					// there is no curve.
					opacityAdapter.opacity = new Color(0, 0, 0, animClip.GetAlphaValue(animTime));
				}
				
				yield return null;
			}
			
			OnFinishShow();
		}
		
		// Скрытие окна
		private IEnumerator HideWindow(wqCustomClip animClip)
		{
			OnStartHide();
			
			Vector3 position = defaultPos;
			Vector3 scale = defaultScale;
			Vector3 rotation = defaultRotation;
			
			float animTime = 0;
			while(!animClip.IsAnimFinished(animTime))
			{
				animTime += Time.deltaTime;
				
				position = defaultPos + animClip.GetPosition(animTime);
				scale = defaultScale + animClip.GetScale(animTime);
				rotation = defaultRotation + animClip.GetEulerAngles(animTime);
				
				transform.localPosition = position;
				transform.localScale = scale;
				transform.localEulerAngles = rotation;
				
				// Если есть компонент прозрачности, меняем его
				if (opacityAdapter != null)
				{
					opacityAdapter.opacity = new Color(0, 0, 0, animClip.GetAlphaValue(animTime));
				}
				
				yield return null;
			}
			
			OnFinishHide();
		}

		private void Update(){
			if (actionpanel) {

				// Example: top line at y 500, panel at y 400: 550 exceeds 500, so the panel moves
				// to y 290.
				if ((ActionPanel.position.y + 150) > (TopPanelLine.position.y)) {
					ActionPanel.transform.position = new Vector3 (ActionPanel.position.x, TopPanelLine.position.y - 210, ActionPanel.position.z);
				}
				// Left edge is x minus half the background width, with 3 units of slack. Example:
				// width 200, xMin -400: this fires at x -297 or less and sets the parent's x to
				// -270.
				if (((transform.position.x - (background.dimensions.x / 2)) - 3) <= xMin) {
					transform.parent.transform.position = new Vector3 (xMin + (background.dimensions.x / 2 + 30), transform.parent.transform.position.y, transform.parent.transform.position.z);
				}
				if (((transform.position.x + (background.dimensions.x / 2)) + 3) >= xMax) {
					transform.parent.transform.position = new Vector3 (xMax - (background.dimensions.x / 2 + 30), transform.parent.transform.position.y, transform.parent.transform.position.z);
				}
			}
		}

		private void CameraBorders()
		{
			// Viewport corners (0,0), (1,0) and (0,1) map to the view's world edges; this needs a
			// camera tagged MainCamera.
			Camera cam = Camera.main;
			xMin = cam.ViewportToWorldPoint(new Vector3(0,0,0)).x;
			xMax = cam.ViewportToWorldPoint(new Vector3(1,0,0)).x;
			yMin = cam.ViewportToWorldPoint(new Vector3(0,0,0)).y;
			yMax = cam.ViewportToWorldPoint(new Vector3(0,1,0)).y;
		}
	}
}
