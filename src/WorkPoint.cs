/*
 * A work slot on a map object: clearing CurrentWorker also clears isWorkerArrived, and IsFree
 * depends only on whether a worker is assigned.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	[System.Serializable]
	public class WorkPoint
	{
		public Transform visualPoint;
		private Unit currentWorker;
		public bool isWorkerArrived;

		public Unit CurrentWorker
		{
			get { return currentWorker; }
			set
			{
				currentWorker = value;
				if (currentWorker == null)
					isWorkerArrived = false;
			}
		}

		public bool IsFree
		{
			get { return currentWorker == null; }
		}
	}
}
