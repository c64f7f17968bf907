/*
 * Hands out sprites by name. The character art is missing, so each name gets one blank 100x100
 * placeholder sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : TMonoSingleton<SpriteManager>
{
	private Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

	public Sprite GetCharacterSprite(string image)
	{
		if (!m_sprites.TryGetValue(image, out Sprite sprite))
			m_sprites[image] = sprite = new Sprite { name = image, size = new Vector2(100f, 100f) };
		return sprite;
	}
}
