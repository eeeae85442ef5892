// Stand-in for the 2D Toolkit's tk2dSprite: a sprite is only its name and colour here, nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
}
