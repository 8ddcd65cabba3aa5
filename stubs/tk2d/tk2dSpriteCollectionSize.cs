// Stand-in for the 2D Toolkit's tk2dSpriteCollectionSize: how pixels map to units for a sprite made from a texture (the stand-in keeps pixels).

/// <summary>
/// The pixel-to-unit mapping for tk2dBaseSprite.CreateFromTexture; the stand-in keeps one unit a
/// pixel, so it holds nothing.
/// </summary>
public class tk2dSpriteCollectionSize
{
}
