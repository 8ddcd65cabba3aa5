// Stand-in for the 2D Toolkit's tk2dBaseSprite: keeps the collection, sprite, colour and scale it is given; draws nothing.
using UnityEngine;

/// <summary>
/// A sprite taken from a sprite collection. The stand-in keeps its state; the geometry hooks are
/// empty, since nothing is drawn (tk2dFilledSprite overrides them with its own mesh work).
/// </summary>
public abstract class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField]
	private tk2dSpriteCollectionData collection;
	protected tk2dSpriteCollectionData collectionInst;
	[SerializeField]
	protected Color _color = Color.white;
	[SerializeField]
	protected Vector3 _scale = Vector3.one;
	[SerializeField]
	protected int _spriteId = 0;
	[SerializeField]
	protected int renderLayer = 0;
	protected Mesh meshColliderMesh;
	/// <summary>
	/// Whether a sprite has been given (by a script, an animation or the scene file); until then the
	/// sprite shows none of its collection's.
	/// </summary>
	internal bool spriteGiven;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
		set
		{
			collection = value;
			collectionInst = value;
		}
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collectionInst.spriteDefinitions[_spriteId]; }
	}

	public Color color
	{
		get { return _color; }
		set
		{
			_color = value;
			UpdateColors();
		}
	}

	/// <summary>
	/// The colour's alpha alone; the other channels are kept.
	/// </summary>
	public float alpha
	{
		get { return _color.a; }
		set
		{
			Color c = _color;
			c.a = value;
			color = c;
		}
	}

	public Vector3 scale
	{
		get { return _scale; }
		set
		{
			_scale = value;
			UpdateVertices();
		}
	}

	public int spriteId
	{
		get { return _spriteId; }
		set
		{
			spriteGiven = true;
			if (value != _spriteId)
			{
				_spriteId = value;
				UpdateGeometry();
				UpdateMaterial();
			}
		}
	}

	protected void Awake()
	{
		collectionInst = collection;
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	/// <summary>
	/// False (and an error logged) when the collection has no sprite of that name; the sprite then
	/// stays as it was.
	/// </summary>
	public bool SetSprite(string spriteName)
	{
		return SetSprite(collectionInst, spriteName);
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		if (collection != newCollection)
		{
			Collection = newCollection;
			// Forces the geometry update below even when the id is the same in the new collection.
			_spriteId = -1;
		}
		spriteId = newSpriteId;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		int id = newCollection.GetSpriteIdByName(spriteName);
		if (id != -1)
		{
			SetSprite(newCollection, id);
		}
		else
		{
			Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
		}
		return id != -1;
	}

	/// <summary>
	/// Bounds of the current sprite at the sprite's scale, in local space.
	/// </summary>
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition sprite = CurrentSprite;
		return new Bounds(Vector3.Scale(sprite.untrimmedBoundsData[0], _scale), Vector3.Scale(sprite.untrimmedBoundsData[1], _scale));
	}

	/// <summary>
	/// Moves the bounds to the depth of the render layer, 0.01 closer a layer.
	/// </summary>
	protected static Bounds AdjustedMeshBounds(Bounds bounds, int renderLayer)
	{
		Vector3 center = bounds.center;
		center.z = -renderLayer * 0.01f;
		bounds.center = center;
		return bounds;
	}

	/// <summary>
	/// Gives the object a MeshCollider (for the sprite's shape) when it has none, so it can be hit
	/// and its collider switched on and off. The stand-in's mesh takes the place of the prefab's
	/// click box, with the same area.
	/// </summary>
	public void ForceCreateCollider()
	{
		if (GetComponent<MeshCollider>() == null)
		{
			BoxCollider box = GetComponent<BoxCollider>();
			MeshCollider mesh = gameObject.AddComponent<MeshCollider>();
			if (box != null)
			{
				mesh.center = box.center;
				mesh.size = box.size;
				DestroyImmediate(box);
			}
		}
	}

	/// <summary>
	/// Makes the collider the sprite definition asks for; the placeholder definitions ask for
	/// none (ForceCreateCollider makes one regardless).
	/// </summary>
	protected void CreateCollider()
	{
	}

	protected int GetNumVertices()
	{
		return CurrentSprite.positions.Length;
	}

	/// <summary>
	/// Fills one colour a vertex of the current sprite.
	/// </summary>
	protected void SetColors(Color32[] dest)
	{
		Color32 c = _color;
		int numVertices = GetNumVertices();
		for (int i = 0; i < numVertices; i++)
		{
			dest[i] = c;
		}
	}

	public virtual void Build()
	{
	}

	public virtual void ForceBuild()
	{
		Build();
	}

	public virtual void ReshapeBounds(Vector3 dMin, Vector3 dMax)
	{
	}

	protected virtual void UpdateGeometry()
	{
	}

	protected virtual void UpdateColors()
	{
	}

	protected virtual void UpdateVertices()
	{
	}

	protected virtual void UpdateMaterial()
	{
	}

	protected virtual int GetCurrentVertexCount()
	{
		return 0;
	}

	protected virtual void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
	{
	}

	/// <summary>
	/// Adds a sprite of type T showing that sprite of the collection.
	/// </summary>
	public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) where T : tk2dBaseSprite
	{
		T sprite = go.AddComponent<T>();
		sprite.SetSprite(spriteCollection, spriteId);
		sprite.Build();
		return sprite;
	}

	/// <summary>
	/// Null (and an error logged) when the collection has no sprite of that name.
	/// </summary>
	public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) where T : tk2dBaseSprite
	{
		int spriteId = spriteCollection.GetSpriteIdByName(spriteName);
		if (spriteId == -1)
		{
			Debug.LogError("Unable to find sprite named " + spriteName + " in sprite collection " + spriteCollection.name);
			return null;
		}
		return AddComponent<T>(go, spriteCollection, spriteId);
	}

	/// <summary>
	/// A new object with a sprite of type T cut from the region of the texture, its pivot at the
	/// anchor (in pixels from the region's top-left corner), in a new one-sprite collection named
	/// after the texture.
	/// </summary>
	public static GameObject CreateFromTexture<T>(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite
	{
		float left = -anchor.x;
		float right = region.width - anchor.x;
		float bottom = anchor.y - region.height;
		float top = anchor.y;
		tk2dSpriteDefinition definition = new tk2dSpriteDefinition();
		definition.name = texture.name;
		definition.positions = new Vector3[]
		{
			new Vector3(left, bottom, 0f), new Vector3(right, bottom, 0f),
			new Vector3(left, top, 0f), new Vector3(right, top, 0f)
		};
		definition.untrimmedBoundsData = new Vector3[]
		{
			new Vector3((left + right) / 2f, (bottom + top) / 2f, 0f),
			new Vector3(region.width, region.height, 0f)
		};

		tk2dSpriteCollectionData spriteCollection = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
		spriteCollection.spriteDefinitions = new tk2dSpriteDefinition[] { definition };

		GameObject go = new GameObject("Sprite");
		AddComponent<T>(go, spriteCollection, 0);
		return go;
	}
}
