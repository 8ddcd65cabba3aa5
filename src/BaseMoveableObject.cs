/*
 * Moves a map character along a list of graph points, one leg at a time, inside a coroutine. It
 * turns the model to face each leg and hands the character to portals, cableways and subways on
 * the way. GetPathToPoint asks PathGraph for a route and swaps its first point for the character's
 * real position. StartRunToObject or StartRunToQuestObject then stops any running walk and starts
 * RunToObject or RunToQuestObject on a copy of that path. The walk reads isRunPaused and
 * isRunContinued, which SetPause, ContinueRunAnimation and CheckObstacleRemoved change from
 * outside, and it calls the callback when the end point is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using elrorel;

namespace TimeManagerEngine
{
	public class BaseMoveableObject : BaseObject
	{
		/// <summary>
		/// Step size per unit of AppTimer.I.gameDTime. A Unit gets RunSpeed times the boost
		/// coefficient, a Gremlin half of RunSpeed (250), and a Chest or anything else plain
		/// RunSpeed (500).
		/// </summary>
		protected float curRunSpeed
		{
			get
			{
				if (this is Unit)
				{
					return BaseMoveableObject.RunSpeed * BoostsManager.I.MovementSpeedCoeff;
				}
				if (this is Chest)
				{
					return BaseMoveableObject.RunSpeed;
				}
				if (this is Gremlin)
				{
					return BaseMoveableObject.RunSpeed * 0.5f;
				}
				return BaseMoveableObject.RunSpeed;
			}
		}

		protected virtual PathInfo GetPathToObject(BaseObject obj)
		{
			return this.GetPathToPoint(obj.ObjectPathPoint);
		}

		/// <summary>
		/// The graph's first point is dropped and replaced by a point with PointID -1 at the
		/// character's actual transform position, with z copied from the next point, so the walk
		/// starts where the character stands. The run loops treat ID -1 as "not a graph point" and
		/// never store it in ObjectPathPoint. CalculatePath must return at least two points,
		/// because index 0 is read after the removal.
		/// </summary>
		protected virtual PathInfo GetPathToPoint(PathPoint point)
		{
			PathInfo pathInfo = PathGraph.I.CalculatePath(this.ObjectPathPoint, point, false);
			pathInfo.RemoveAt(0);
			PathPoint pathPoint = new PathPoint();
			pathPoint.PointID = -1;
			Vector3 position = base.transform.position;
			position.z = pathInfo[0].PointPosition.z;
			pathPoint.PointPosition = position;
			pathInfo.Insert(0, pathPoint);
			return pathInfo;
		}

		/// <summary>
		/// Only one walk runs at a time. The previous coroutine is stopped before the new one is
		/// stored and started, so a new order replaces the current walk without the old callback
		/// firing.
		/// </summary>
		protected void StartRunToObject(Action callback, PathInfo path, BaseObject obj)
		{
			if (this.curRunCoroutine != null)
			{
				base.StopCoroutine(this.curRunCoroutine);
			}
			this.curRunCoroutine = this.RunToObject(callback, path, obj);
			base.StartCoroutine(this.curRunCoroutine);
		}

		/// <summary>
		/// path must hold at least two points. It is copied so that the removals below leave the
		/// caller's list intact. The loop ends in one of two ways. If the position equals endPos
		/// exactly, the loop stops on that test. If the points run out first, the position is
		/// snapped to endPos and the loop breaks. After either, the callback runs and
		/// ObjectPathPoint takes the target's point.
		/// </summary>
		protected IEnumerator RunToObject(Action callback, PathInfo path, BaseObject obj)
		{
			Vector3 direction = Vector3.zero;
			Vector3 endPos = Vector3.zero;
			Vector3 nextPos = Vector3.zero;
			bool isNextPnt = true;
			this.PlayAnimation(ActionType.Act_None, null);
			path = new PathInfo(path);
			// endPos and every target position are shifted by WorkersLayer (z + 200), so the
			// exact-equality test in the while condition compares layered positions.
			endPos = path[path.Count - 1].PointPosition + BaseMoveableObject.WorkersLayer;
			float distToNextPoint = Vector3.Distance(base.transform.position, path[1].PointPosition + BaseMoveableObject.WorkersLayer);
			float firstSegmentLength = Vector3.Distance(path[0].PointPosition + BaseMoveableObject.WorkersLayer, path[1].PointPosition + BaseMoveableObject.WorkersLayer);
			// The first point is the starting position. It is recorded only when it is a real
			// graph point, then removed so that path[0] is the first target.
			if (path[0].PointID != -1)
			{
				this.ObjectPathPoint = path[0];
			}
			path.RemoveAt(0);
			isNextPnt = true;
			while (base.transform.position != endPos)
			{
				yield return new WaitForEndOfFrame();
				// Waits here while paused, either by SetPause or by an unopened fern.
				// CheckObstacleRemoved clears the flag when the fern opens.
				while (this.isRunPaused)
				{
					yield return new WaitForEndOfFrame();
				}
				// After ContinueRunAnimation, the run animation is replayed every frame until the
				// walk ends and clears the flag.
				if (this.isRunContinued)
				{
					this.PlayAnimation(ActionType.Act_None, null);
				}
				if (isNextPnt)
				{
					isNextPnt = false;
					if (path.Count > 0)
					{
						// When the next point is an activated portal point and the one after it is
						// not, the portal found on that point handles the character, and the point
						// is dropped so the leg aims at the point after it. For example, with [P1,
						// P2, G] where P1 and P2 are portal points, the character walks to P1
						// normally. On the next pick P2 is followed by G, so P2's portal acts and
						// the leg goes to G.
						if (path.Count > 1 && path[0].IsActivatedPortalPoint && !path[1].IsActivatedPortalPoint)
						{
							Portal portal = path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsPortal) as Portal;
							if (portal != null)
							{
								portal.HandleMoveableObjectEnteredOtherPortal(this);
								path.RemoveAt(0);
							}
						}
						if (path.Count > 1 && path[0].IsRepairedCablewayPoint && !path[1].IsRepairedCablewayPoint)
						{
							Cableway cableway = path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsCableway) as Cableway;
							if (cableway != null)
							{
								cableway.HandleMoveableObjectEnteredOtherPortal(this);
								path.RemoveAt(0);
							}
						}
						// A broken tunnel-crash point that holds a TunnelCrash is skipped without
						// any handler call.
						if (path.Count > 1 && path[0].IsBrokenTunnelCrashPoint && !path[1].IsBrokenTunnelCrashPoint && path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsTunnelCrash) as TunnelCrash != null)
						{
							path.RemoveAt(0);
						}
						if (path.Count > 1 && path[0].IsBrokenSubwayPoint && !path[1].IsBrokenSubwayPoint)
						{
							Subway subway = path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsSubway) as Subway;
							if (subway != null)
							{
								subway.HandleMoveableObjectEnteredOtherPortal(this);
								path.RemoveAt(0);
							}
						}
						// Every skip above requires path.Count > 1, so at least one point remains
						// for the reads below. An unopened fern stops everyone except a Fireman.
						// Others idle, set isRunPaused and wait in CheckObstacleRemoved, while a
						// Fireman opens the fern and keeps walking.
						if (path[0].IsObstaclePoint)
						{
							Obstacle obstacle = path[0].PointObjects.Find((BaseObject x) => x.ObjectType == ObjectType.Obst_Fern01) as Obstacle;
							if (obstacle && !obstacle.IsOpened)
							{
								if (this is Fireman)
								{
									obstacle.FernOpened();
								}
								else
								{
									this.PlayAnimation(ActionType.Act_None, "idle");
									this.isRunPaused = true;
									yield return base.StartCoroutine(this.CheckObstacleRemoved(obstacle));
								}
							}
						}
						// direction is taken from the current position rather than from the
						// previous point, so overshoot on one leg is corrected on the next.
						nextPos = path[0].PointPosition + BaseMoveableObject.WorkersLayer;
						direction = nextPos - base.transform.position;
						if (path[0].PointID != -1)
						{
							this.ObjectPathPoint = path[0];
						}
						direction.Normalize();
						path.RemoveAt(0);
						// Yaw is the angle between the leg and world up, converted from radians to
						// degrees. Acos only gives 0 to 180, so the sign is taken from x to cover
						// left-hand legs: a leg straight right gives 90, straight left gives -90.
						float angle = Mathf.Acos(Vector3.Dot(direction, Vector3.up)) * 57.29578f;
						if (direction.x < 0f)
						{
							angle *= -1f;
						}
						this.modelTransfrom.localEulerAngles = new Vector3(0f, angle, 0f);
					}
					else
					{
						// The points are used up, so the character snaps onto endPos, which
						// removes any overshoot, faces the target if there is one, and leaves the
						// loop.
						this.SetPosition(endPos);
						if (!(obj != null))
						{
							break;
						}
						this.LookAt(obj.transform.position);
						break;
					}
				}
				this.SetPosition(base.transform.position + direction * this.curRunSpeed * AppTimer.I.gameDTime);
				// Arrival is detected by passing nextPos on x or y in the travel direction,
				// because one frame's step can jump over the point. For example, moving right
				// toward x = 100 from 95 with a step of 8 lands at 103, which is greater than 100,
				// so the next point is picked. A leg with no x or y part counts as reached at
				// once.
				if ((direction.x > 0f && base.transform.position.x > nextPos.x) || (direction.x < 0f && base.transform.position.x < nextPos.x) || (direction.y > 0f && base.transform.position.y > nextPos.y) || (direction.y < 0f && base.transform.position.y < nextPos.y) || (Mathf.Approximately(direction.x, 0f) && Mathf.Approximately(direction.y, 0f)))
				{
					isNextPnt = true;
				}
			}
			if (callback != null)
			{
				callback();
			}
			// ObjectPathPoint moves to the target's graph point only after the callback, so the
			// callback still sees the last path point.
			if (obj != null && obj.ObjectPathPoint.PointID != -1)
			{
				this.ObjectPathPoint = obj.ObjectPathPoint;
			}
			this.isRunContinued = false;
			yield break;
		}

		protected void StartRunToQuestObject(Action callback, PathInfo path, BaseObject obj, BaseObject objhouse)
		{
			if (this.curRunCoroutine != null)
			{
				base.StopCoroutine(this.curRunCoroutine);
			}
			this.curRunCoroutine = this.RunToQuestObject(callback, path, obj, objhouse);
			base.StartCoroutine(this.curRunCoroutine);
		}

		/// <summary>
		/// Same walk as RunToObject, step for step; the comments there apply here.
		/// </summary>
		protected IEnumerator RunToQuestObject(Action callback, PathInfo path, BaseObject obj, BaseObject objhouse)
		{
			Vector3 direction = Vector3.zero;
			Vector3 endPos = Vector3.zero;
			Vector3 nextPos = Vector3.zero;
			bool isNextPnt = true;
			this.PlayAnimation(ActionType.Act_None, null);
			path = new PathInfo(path);
			endPos = path[path.Count - 1].PointPosition + BaseMoveableObject.WorkersLayer;
			float distToNextPoint = Vector3.Distance(base.transform.position, path[1].PointPosition + BaseMoveableObject.WorkersLayer);
			float firstSegmentLength = Vector3.Distance(path[0].PointPosition + BaseMoveableObject.WorkersLayer, path[1].PointPosition + BaseMoveableObject.WorkersLayer);
			if (path[0].PointID != -1)
			{
				this.ObjectPathPoint = path[0];
			}
			path.RemoveAt(0);
			isNextPnt = true;
			while (base.transform.position != endPos)
			{
				yield return new WaitForEndOfFrame();
				while (this.isRunPaused)
				{
					yield return new WaitForEndOfFrame();
				}
				if (this.isRunContinued)
				{
					this.PlayAnimation(ActionType.Act_None, null);
				}
				if (isNextPnt)
				{
					isNextPnt = false;
					if (path.Count > 0)
					{
						if (path.Count > 1 && path[0].IsActivatedPortalPoint && !path[1].IsActivatedPortalPoint)
						{
							Portal portal = path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsPortal) as Portal;
							if (portal != null)
							{
								portal.HandleMoveableObjectEnteredOtherPortal(this);
								path.RemoveAt(0);
							}
						}
						if (path.Count > 1 && path[0].IsRepairedCablewayPoint && !path[1].IsRepairedCablewayPoint)
						{
							Cableway cableway = path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsCableway) as Cableway;
							if (cableway != null)
							{
								cableway.HandleMoveableObjectEnteredOtherPortal(this);
								path.RemoveAt(0);
							}
						}
						if (path.Count > 1 && path[0].IsBrokenTunnelCrashPoint && !path[1].IsBrokenTunnelCrashPoint && path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsTunnelCrash) as TunnelCrash != null)
						{
							path.RemoveAt(0);
						}
						if (path.Count > 1 && path[0].IsBrokenSubwayPoint && !path[1].IsBrokenSubwayPoint)
						{
							Subway subway = path[0].PointObjects.FirstOrDefault((BaseObject x) => x.IsSubway) as Subway;
							if (subway != null)
							{
								subway.HandleMoveableObjectEnteredOtherPortal(this);
								path.RemoveAt(0);
							}
						}
						if (path[0].IsObstaclePoint)
						{
							Obstacle obstacle = path[0].PointObjects.Find((BaseObject x) => x.ObjectType == ObjectType.Obst_Fern01) as Obstacle;
							if (obstacle && !obstacle.IsOpened)
							{
								if (this is Fireman)
								{
									obstacle.FernOpened();
								}
								else
								{
									this.PlayAnimation(ActionType.Act_None, "idle");
									this.isRunPaused = true;
									yield return base.StartCoroutine(this.CheckObstacleRemoved(obstacle));
								}
							}
						}
						nextPos = path[0].PointPosition + BaseMoveableObject.WorkersLayer;
						direction = nextPos - base.transform.position;
						if (path[0].PointID != -1)
						{
							this.ObjectPathPoint = path[0];
						}
						direction.Normalize();
						path.RemoveAt(0);
						float angle = Mathf.Acos(Vector3.Dot(direction, Vector3.up)) * 57.29578f;
						if (direction.x < 0f)
						{
							angle *= -1f;
						}
						this.modelTransfrom.localEulerAngles = new Vector3(0f, angle, 0f);
					}
					else
					{
						this.SetPosition(endPos);
						if (!(obj != null))
						{
							break;
						}
						this.LookAt(obj.transform.position);
						break;
					}
				}
				this.SetPosition(base.transform.position + direction * this.curRunSpeed * AppTimer.I.gameDTime);
				if ((direction.x > 0f && base.transform.position.x > nextPos.x) || (direction.x < 0f && base.transform.position.x < nextPos.x) || (direction.y > 0f && base.transform.position.y > nextPos.y) || (direction.y < 0f && base.transform.position.y < nextPos.y) || (Mathf.Approximately(direction.x, 0f) && Mathf.Approximately(direction.y, 0f)))
				{
					isNextPnt = true;
				}
			}
			if (callback != null)
			{
				callback();
			}
			if (obj != null && obj.ObjectPathPoint.PointID != -1)
			{
				this.ObjectPathPoint = obj.ObjectPathPoint;
			}
			this.isRunContinued = false;
			yield break;
		}

		/// <summary>
		/// Polls once per frame until the fern opens, then releases the run loop's pause and
		/// restarts the run animation.
		/// </summary>
		private IEnumerator CheckObstacleRemoved(Obstacle targetObstacle)
		{
			while (!targetObstacle.IsOpened)
			{
				yield return null;
			}
			this.isRunPaused = false;
			this.PlayAnimation(ActionType.Act_None, null);
			yield break;
		}

		/// <summary>
		/// Uses the same angle rule as the run loop. z is set to the workers' layer before
		/// subtracting, so the z difference drops out when the character stands on that layer.
		/// </summary>
		protected void LookAt(Vector3 pos)
		{
			Vector3 vector = pos;
			vector.z = BaseMoveableObject.WorkersLayer.z;
			vector -= base.transform.position;
			vector.Normalize();
			float angle = Mathf.Acos(Vector3.Dot(vector, Vector3.up)) * 57.29578f;
			if (vector.x < 0f)
			{
				angle *= -1f;
			}
			this.modelTransfrom.localEulerAngles = new Vector3(0f, angle, 0f);
		}

		protected virtual void SetPosition(Vector3 pos)
		{
			base.transform.position = pos;
		}

		/// <summary>
		/// Resets helper objects, then resolves the clip name (in the base class, null or empty
		/// becomes "Run"). It sets the animator speed for that clip, plays it and triggers its
		/// sound. Subclasses override the hooks.
		/// </summary>
		protected virtual void PlayAnimation(ActionType action, string animName = null)
		{
			this.ResetAnimationRelatedObjects();
			animName = this.GetAnimationNameAndEnableObjects(action, animName);
			this.animator.speed = this.GetAnimationSpeed(animName);
			this.animator.Play(animName);
			this.CallSoundAccordingToAnimation(animName);
		}

		protected virtual void CallSoundAccordingToAnimation(string animName)
		{
		}

		public float GetAnimationSpeed(string animName)
		{
			return this.GetAnimationSpeed(Animator.StringToHash("Base Layer." + animName));
		}

		public float GetAnimationSpeed(AnimatorStateInfo anim)
		{
			return this.GetAnimationSpeed(anim.fullPathHash);
		}

		/// <summary>
		/// Hashes use the "Base Layer." full path, matching the string overload. For a Unit, Run is
		/// 1.75 times the movement boost, idle is a fixed 0.5, and any other clip is 1.75 times the
		/// work boost. Anything that is not a Unit gets 1.75.
		/// </summary>
		public virtual float GetAnimationSpeed(int animNameHash)
		{
			if (this is Unit)
			{
				if (animNameHash == Animator.StringToHash("Base Layer.Run"))
				{
					return BaseMoveableObject.DefaultAnimatorSpeed * BoostsManager.I.MovementSpeedCoeff;
				}
				if (animNameHash != Animator.StringToHash("Base Layer.idle"))
				{
					return BaseMoveableObject.DefaultAnimatorSpeed * BoostsManager.I.WorkSpeedCoeff;
				}
				if (animNameHash == Animator.StringToHash("Base Layer.idle"))
				{
					return 0.5f;
				}
			}
			return BaseMoveableObject.DefaultAnimatorSpeed;
		}

		protected virtual void ResetAnimationRelatedObjects()
		{
		}

		protected virtual string GetAnimationNameAndEnableObjects(ActionType action, string animName = null)
		{
			if (!string.IsNullOrEmpty(animName))
			{
				return animName;
			}
			return "Run";
		}

		protected virtual void Start()
		{
			this.isRunPaused = false;
		}

		public void SetVisibleCharacterModel(bool val)
		{
			this.modelTransfrom.gameObject.SetActive(val);
			this.modelShadow.SetActive(val);
		}

		public void SetPause(bool pause)
		{
			this.isRunPaused = pause;
		}

		public void ContinueRunAnimation()
		{
			this.isRunContinued = true;
		}

		[Header("BaseMoveableObject Fields")]
		public Transform modelTransfrom;

		public GameObject modelShadow;

		public Animator animator;

		/// <summary>
		/// Added to graph-point positions, so moving characters sit at z + 200 relative to the
		/// path.
		/// </summary>
		public static readonly Vector3 WorkersLayer = new Vector3(0f, 0f, 200f);

		protected static readonly float RunSpeed = 500f;

		protected static readonly float DefaultAnimatorSpeed = 1.75f;

		/// <summary>
		/// Kept so that the next StartRunToObject or StartRunToQuestObject call can stop this walk.
		/// </summary>
		protected IEnumerator curRunCoroutine;

		[HideInInspector]
		public BaseObject target;

		protected bool isRunPaused;

		protected bool isRunContinued;

		protected PathInfo curPath = new PathInfo();
	}
}
