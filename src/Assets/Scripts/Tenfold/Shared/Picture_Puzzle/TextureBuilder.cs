/*
 * Lazily builds one near-square atlas of coloured tiles, one per line of the name list. It then
 * serves each tile as a name, a pixel block, a texture copy or a cached sprite. Every accessor
 * that reads tiles calls Build first, directly or through numTiles, tileCount, GetTileName or
 * GetPixels. The names are read only once. The atlas and material are rebuilt whenever either one
 * has been destroyed, and that also empties the sprite cache.
 */
using System;
using UnityEngine;

// Builds the flag pictures: one tile per country name (Resources/CountryNames/English), all in one atlas texture.
// Each tile is a blank placeholder of its own colour.
public static class TextureBuilder {
	const int tileSize = 16;

	static string[] tileNames;
	static Texture2D atlas;
	static Material _atlasMaterial;
	static Sprite[] sprites;
	static Vector2Int _tileCount;

	public static int numTiles {
		get {
			Build();
			return tileNames.Length;
		}
	}

	public static Vector2Int tileCount {
		get {
			Build();
			return _tileCount;
		}
	}

	public static Material atlasMaterial {
		get {
			Build();
			return _atlasMaterial;
		}
	}

	static void Build() {
		if (tileNames == null) {
			// Splitting on both CR and LF and dropping empty entries handles CRLF files, so tile n
			// is the nth non-blank line.
			tileNames = Resources.Load<TextAsset>("CountryNames/English").text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			// Columns are the ceiling of the square root, with just enough rows: 200 names give 15
			// columns and ceil(200/15) = 14 rows, leaving 10 cells at the default transparent
			// black.
			int x = Mathf.CeilToInt(Mathf.Sqrt(tileNames.Length));
			_tileCount = new Vector2Int(x, Mathf.CeilToInt(tileNames.Length / (float)x));
		}

		if (atlas != null && _atlasMaterial != null) {
			return;
		}

		int width = _tileCount.x * tileSize;
		Color[] pixels = new Color[width * _tileCount.y * tileSize];
		for (int tile = 0; tile < tileNames.Length; tile++) {
			Color colour = TileColour(tile);
			int x0 = (tile % _tileCount.x) * tileSize;
			int y0 = (tile / _tileCount.x) * tileSize;
			for (int y = 0; y < tileSize; y++) {
				for (int x = 0; x < tileSize; x++) {
					// Texture rows count up from the bottom, so tile 0 sits bottom-left, matching
					// the rect that TileRect hands to GetPixels and Sprite.Create.
					pixels[(y0 + y) * width + x0 + x] = colour;
				}
			}
		}

		atlas = new Texture2D(width, _tileCount.y * tileSize);
		atlas.name = "FlagsAtlas";
		atlas.SetPixels(pixels);
		atlas.Apply();

		_atlasMaterial = new Material(Shader.Find("Unlit/Texture"));
		_atlasMaterial.name = "FlagsAtlas";
		_atlasMaterial.mainTexture = atlas;

		sprites = new Sprite[tileNames.Length];
	}

	// A colour of its own for each tile: the tile number's digits in base n over red, green and blue.
	static Color TileColour(int tile) {
		int n = 2;
		while (n * n * n < tileNames.Length) n++;
		return new Color((tile % n) / (n - 1f), (tile / n % n) / (n - 1f), (tile / (n * n) % n) / (n - 1f));
	}

	static Rect TileRect(int tile) {
		return new Rect((tile % tileCount.x) * tileSize, (tile / tileCount.x) * tileSize, tileSize, tileSize);
	}

	public static string GetTileName(int tile) {
		Build();
		return tileNames[tile];
	}

	public static Color[] GetPixels(int tile) {
		Build();
		Rect rect = TileRect(tile);
		return atlas.GetPixels((int)rect.x, (int)rect.y, tileSize, tileSize);
	}

	public static Texture2D GetEmptyTexture() {
		return new Texture2D(tileSize, tileSize);
	}

	public static Texture2D GetTile(int tile) {
		// Each call makes a new 16x16 texture holding copied pixels, separate from the atlas.
		Texture2D texture = GetEmptyTexture();
		texture.name = GetTileName(tile);
		texture.SetPixels(GetPixels(tile));
		texture.Apply();
		return texture;
	}

	public static Texture2D GetPicture(string name) {
		Build();
		int tile = Array.IndexOf(tileNames, name);
		return tile < 0 ? null : GetTile(tile);
	}

	public static Texture2D GetRandomPicture() {
		return GetTile(UnityEngine.Random.Range(0, numTiles));
	}

	public static Sprite GetSprite(int tile) {
		Build();
		// Sprites are made on first request and reused. They all share the atlas texture.
		if (sprites[tile] == null) {
			sprites[tile] = Sprite.Create(atlas, TileRect(tile), new Vector2(0.5f, 0.5f));
			sprites[tile].name = tileNames[tile];
		}
		return sprites[tile];
	}

	public static Sprite GetSprite(string name) {
		Build();
		int tile = Array.IndexOf(tileNames, name);
		return tile < 0 ? null : GetSprite(tile);
	}
}
