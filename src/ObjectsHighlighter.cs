using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// Hints at what the player can do: when no object has been selected for idleTimeToHighlight
	/// seconds of game time, every registered object whose action can be done now pulses once
	/// (HighlightingObject.Highlight). Objects register themselves in their Start; the overlay
	/// sprites come from HighlightingAtlas, one sprite per object sprite, by the same name.
	/// </summary>
	public class ObjectsHighlighter : MonoBehaviour
	{
		public tk2dSpriteCollectionData HighlightingAtlas;

		/// <summary>
		/// Game seconds without a selection before the hint; game time stands still while paused
		/// or before the start, so no hint comes then.
		/// </summary>
		[SerializeField]
		private float idleTimeToHighlight = 10f;

		private List<HighlightingObject> highlightingObjects = new List<HighlightingObject>();

		private float idleTime = 0;

		void Start()
		{
			GameLogicManager.I.event_selectedObjectChanged += Handleevent_selectedObjectChanged;
		}

		void OnDestroy()
		{
			if (GameLogicManager.Inited)
			{
				GameLogicManager.I.event_selectedObjectChanged -= Handleevent_selectedObjectChanged;
			}
		}

		public void RegisterHighlightingObject(HighlightingObject obj)
		{
			highlightingObjects.Add(obj);
		}

		void Update()
		{
			idleTime += AppTimer.I.gameDTime;
			if (idleTime < idleTimeToHighlight)
			{
				return;
			}
			idleTime = 0;

			// Destroyed objects (a removed obstacle, an upgraded building) drop out of the list.
			highlightingObjects.RemoveAll(x => x == null);
			foreach (HighlightingObject obj in highlightingObjects)
			{
				if (obj.gameObject.activeInHierarchy && obj.ShouldBeHighlighted())
				{
					obj.Highlight();
				}
			}
		}

		/// <summary>
		/// Any click on an object restarts the idle count.
		/// </summary>
		void Handleevent_selectedObjectChanged(BaseObject obj)
		{
			idleTime = 0;
		}
	}
}
