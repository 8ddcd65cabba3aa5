/*
 * Garden tree map object that goes from a bed to a sprout to a grown tree, the grown tree using
 * the garden_tress_ sprite numbered by treeNum.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class GardenTree : BaseMapObject
	{
		public enum State
		{
			bed,
			sprout,
			tree
		}

		public State state;
		public int treeNum;

		public GameObject bed;

		public override void Init (ObjectType objType)
		{
			base.Init (objType);

			SetState(State.bed);
		}

		public void SetState( State newState )
		{
			state = newState;
			// The separate bed object is shown for sprout and tree and hidden only in the bed
			// state.
			bed.gameObject.SetActive(state != State.bed);
			if( state == State.bed )
			{
				spriteObject.SetSprite(objectsAtlas, "garden_bed_1");
			}
			else if( state == State.sprout )
			{
				spriteObject.SetSprite(objectsAtlas, "garden_sprout");
			}
			else if( state == State.tree )
			{
				spriteObject.SetSprite(objectsAtlas, "garden_tress_" + treeNum);
			}
			spriteObject.ForceCreateCollider();
		}
	}
}
