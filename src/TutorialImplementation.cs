using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Base of a level's tutorial. Its direct children are the stages (hint, arrow and buttons of
	/// one step), in order, and at most one of them is shown. Launch shows the first stage, Next
	/// hides the current stage and shows the one after it (after the last one nothing is shown),
	/// HideCurrent only hides the current stage, so the following Next still moves on from it.
	/// </summary>
	public class TutorialImplementation : MonoBehaviour
	{
		// ------------------------------
		// 	PROPERTIES
		// ------------------------------
		// Tutorial stages
		private List<GameObject> stages = new List<GameObject>();

		// Index of the current stage (-1: not launched yet)
		private int currentStage = -1;

		// ------------------------------
		// 	MONO METHODS
		// ------------------------------
		/// <summary>
		/// The stages are the children the tutorial has when it is created; an object moved out
		/// later (an arrow put on a map object) keeps its place in the order.
		/// </summary>
		protected virtual void Awake()
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				stages.Add(transform.GetChild(i).gameObject);
			}
		}

		// ------------------------------
		// 	INTERFACE METHODS
		// ------------------------------
		/// <summary>
		/// Turns the game's UI blocker on, so only the tutorial's buttons can be clicked, and shows
		/// the first stage.
		/// </summary>
		public virtual void Launch()
		{
			GameGUIManager.I.UIBlockerSetActive(true);
			ShowStage(0);
		}

		// ------------------------------
		// 	STAGES
		// ------------------------------
		protected void Next()
		{
			ShowStage(currentStage + 1);
		}

		protected void HideCurrent()
		{
			if (currentStage >= 0 && currentStage < stages.Count)
			{
				stages[currentStage].SetActive(false);
			}
		}

		/// <summary>
		/// Passes a click on a tutorial button on to the map object behind it: the nearest
		/// clickable object that a ray from the button along its forward axis hits. Nothing
		/// happens if there is none.
		/// </summary>
		protected void ObjButton_Clicked(tk2dUIItem btn)
		{
			tk2dUIItem target = null;
			float targetDistance = Mathf.Infinity;

			RaycastHit[] hits = Physics.RaycastAll(btn.transform.position, btn.transform.forward);
			foreach (RaycastHit hit in hits)
			{
				tk2dUIItem item = hit.collider.GetComponent<tk2dUIItem>();
				if (item != null && item != btn && hit.distance < targetDistance)
				{
					target = item;
					targetDistance = hit.distance;
				}
			}

			if (target != null)
			{
				target.SimulateClick();
			}
		}

		// Hides the current stage and shows stage index
		private void ShowStage(int index)
		{
			HideCurrent();
			currentStage = index;
			if (currentStage < stages.Count)
			{
				stages[currentStage].SetActive(true);
			}
		}
	}
}
