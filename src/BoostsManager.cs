using System;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// The level's boosts. An available boost first cools down; once ready it can be used, works for
	/// its work time, then cools down again. Times run in game time, so a paused game stops them.
	/// While a boost works its coefficient is raised: MovementSpeed speeds up walking units,
	/// WorkSpeed speeds up their work and production, FreezeTime stops the level clock.
	/// </summary>
	public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
	{
		public enum BoostType
		{
			MovementSpeed,
			WorkSpeed,
			FreezeTime
		}

		public class Boost
		{
			public BoostType type;
			public bool isAvailable;
			public float RemainingCooldownTime;
			public float remainingWorkTime;

			public bool isWorking
			{
				get { return remainingWorkTime > 0f; }
			}

			public bool isReadyToUse
			{
				get { return isAvailable && !isWorking && RemainingCooldownTime <= 0f; }
			}

			public Boost(BoostType type)
			{
				this.type = type;
			}
		}

		/// <summary>
		/// Seconds of game time a boost needs before (and after) use.
		/// </summary>
		public static Dictionary<BoostType, float> BoostCooldownTime = new Dictionary<BoostType, float>
		{
			{ BoostType.MovementSpeed, 60f },
			{ BoostType.WorkSpeed, 60f },
			{ BoostType.FreezeTime, 90f }
		};

		/// <summary>
		/// Seconds of game time a used boost works.
		/// </summary>
		public static Dictionary<BoostType, float> BoostWorkTime = new Dictionary<BoostType, float>
		{
			{ BoostType.MovementSpeed, 15f },
			{ BoostType.WorkSpeed, 15f },
			{ BoostType.FreezeTime, 15f }
		};

		/// <summary>
		/// The factor a working speed boost multiplies by.
		/// </summary>
		private const float BoostedCoeff = 2f;

		/// <summary>
		/// Null until LoadData; then it holds every boost type, available or not.
		/// </summary>
		public Dictionary<BoostType, Boost> boosts;

		public event Action<BoostType> event_boostUsed;

		public float MovementSpeedCoeff
		{
			get { return IsWorking(BoostType.MovementSpeed) ? BoostedCoeff : 1f; }
		}

		public float WorkSpeedCoeff
		{
			get { return IsWorking(BoostType.WorkSpeed) ? BoostedCoeff : 1f; }
		}

		public float ProductionSpeedCoeff
		{
			get { return IsWorking(BoostType.WorkSpeed) ? BoostedCoeff : 1f; }
		}

		/// <summary>
		/// availableBoosts holds the BoostType numbers the level allows; the others stay unavailable.
		/// Every available boost starts with a full cooldown.
		/// </summary>
		public void LoadData(List<int> availableBoosts)
		{
			boosts = new Dictionary<BoostType, Boost>();
			foreach (BoostType type in Enum.GetValues(typeof(BoostType)))
			{
				Boost boost = new Boost(type);
				boost.isAvailable = availableBoosts != null && availableBoosts.Contains((int)type);
				boost.RemainingCooldownTime = boost.isAvailable ? BoostCooldownTime[type] : 0f;
				boosts.Add(type, boost);
			}
		}

		/// <summary>
		/// Does nothing unless the boost is ready.
		/// </summary>
		public void UseBoost(BoostType type)
		{
			if (boosts == null || !boosts[type].isReadyToUse)
			{
				return;
			}
			boosts[type].remainingWorkTime = BoostWorkTime[type];
			if (event_boostUsed != null)
			{
				event_boostUsed(type);
			}
		}

		private bool IsWorking(BoostType type)
		{
			return boosts != null && boosts[type].isWorking;
		}

		private void Update()
		{
			if (boosts == null)
			{
				return;
			}
			float dt = AppTimer.I.gameDTime;
			foreach (Boost boost in boosts.Values)
			{
				if (!boost.isAvailable)
				{
					continue;
				}
				if (boost.isWorking)
				{
					boost.remainingWorkTime -= dt;
					// The cooldown starts again when the work ends.
					if (!boost.isWorking)
					{
						boost.remainingWorkTime = 0f;
						boost.RemainingCooldownTime = BoostCooldownTime[boost.type];
					}
				}
				else if (boost.RemainingCooldownTime > 0f)
				{
					boost.RemainingCooldownTime = Mathf.Max(0f, boost.RemainingCooldownTime - dt);
				}
			}
		}
	}
}
