// Stand-in for 2D Toolkit's tk2dBaseSprite and tk2dSprite: hold the sprite id and color the scripts set.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// No sprite collection: every name gets a stable id on first use.
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	public Color color = Color.white;
	public int spriteId;

	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }

	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!ids.TryGetValue(name, out id))
		{
			id = ids.Count;
			ids[name] = id;
		}
		return id;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
