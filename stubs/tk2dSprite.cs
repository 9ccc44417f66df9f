// Stand-in for 2D Toolkit's tk2dSprite: a sprite's tint and the id of the frame it shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public Color color = Color.white;
	public int spriteId;

	public void SetSprite(int id) { spriteId = id; }
}
