// Stand-in for the 2D Toolkit's tk2dSpriteFromTexture: keeps the texture a sprite would be made from.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;
}
