using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Base of every window a wqWindowManager shows and hides. Show activates the object and marks
	/// the window shown, Hide marks it hidden, so a window without an animation is done at once. A
	/// subclass that animates calls OnStartShow or OnStartHide when its animation starts, which
	/// marks the window as animating and not yet shown or hidden, and OnFinishShow or OnFinishHide
	/// when it ends, which sets the final state. The manager waits while IsAnimatePlaying and
	/// deactivates the object once IsHidden.
	/// </summary>
	public class wqWindow : MonoBehaviour
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		// Name the manager finds the window by (empty: the object's name)
		[SerializeField]
		private string windowName;

		public string WindowName { get { return windowName; } set { windowName = value; } }

		// Use the alternate animation clips
		[SerializeField]
		private bool isAlternateAnims;

		public bool IsAlternateAnims { get { return isAlternateAnims; } }

		/// <summary>
		/// Whether the next Show or Hide plays its animation; the manager sets it before each.
		/// </summary>
		public bool IsAnimated { get { return isAnimated; } set { isAnimated = value; } }
		private bool isAnimated;

		/// <summary>
		/// Whether the next Show or Hide plays its reverse animation (moving back through the
		/// manager's windows); the manager sets it before each.
		/// </summary>
		public bool IsReverse { get { return isReverse; } set { isReverse = value; } }
		private bool isReverse;

		// Window state
		public bool IsShowed { get { return isShowed; } }
		public bool IsHidden { get { return isHidden; } }
		public bool IsAnimatePlaying { get { return isAnimatePlaying; } }

		// A window starts hidden until it is first shown.
		private bool isShowed = false;
		private bool isHidden = true;
		private bool isAnimatePlaying = false;

		// Rest position, scale and rotation (the animation clips are offsets from them)
		protected Vector3 defaultPos;
		protected Vector3 defaultScale;
		protected Vector3 defaultRotation;

		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		protected virtual void Awake()
		{
			defaultPos = transform.localPosition;
			defaultScale = transform.localScale;
			defaultRotation = transform.localEulerAngles;
		}

		// ------------------------------
		// 	SNIPPETS METHODS
		// ------------------------------
		/// <summary>
		/// Puts the window at depth layer: the world z changes, x and y stay.
		/// </summary>
		public virtual void SetLayer(float layer)
		{
			Vector3 temp = transform.position;
			temp.z = layer;
			transform.position = temp;
		}

		// ------------------------------
		// 	INTERFACE METHODS
		// ------------------------------
		public virtual void Show()
		{
			gameObject.SetActive(true);

			isAnimatePlaying = false;
			isHidden = false;
			isShowed = true;
		}

		/// <summary>
		/// Leaves the object active, so a subclass can still play its hide animation; the manager
		/// deactivates it once IsHidden.
		/// </summary>
		public virtual void Hide()
		{
			isAnimatePlaying = false;
			isShowed = false;
			isHidden = true;
		}

		// ------------------------------
		// 	ANIMATION CALLBACKS
		// ------------------------------
		// Show animation started
		protected virtual void OnStartShow()
		{
			isAnimatePlaying = true;
			isShowed = false;
		}

		// Show animation finished
		protected virtual void OnFinishShow()
		{
			isAnimatePlaying = false;
			isShowed = true;
		}

		// Hide animation started
		protected virtual void OnStartHide()
		{
			isAnimatePlaying = true;
			isHidden = false;
		}

		// Hide animation finished
		protected virtual void OnFinishHide()
		{
			isAnimatePlaying = false;
			isHidden = true;
		}
	}
}
