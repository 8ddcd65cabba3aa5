// Stand-in for the 2D Toolkit's tk2dSpriteCollectionData: a collection (atlas) of named sprite definitions.
using UnityEngine;

/// <summary>
/// The sprites of an atlas; a sprite's id is its index in spriteDefinitions.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public int Count
	{
		get { return spriteDefinitions.Length; }
	}

	/// <summary>
	/// The id of the first sprite of that name; -1 when the collection has none.
	/// </summary>
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}
}
