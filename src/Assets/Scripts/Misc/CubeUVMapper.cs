using UnityEngine;

public class CubeUVMapper : MonoBehaviour {
	// default UVs
	Vector2[] default_uvs;
	Mesh mesh;
	Vector3[] vertices;

	void Awake()
    {
		mesh = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        default_uvs = mesh.uv;
    }

	public void MapUV (int tileNum) {
		MapUV(TextureBuilder.atlasMaterial, TextureBuilder.tileCount.x, TextureBuilder.tileCount.y, tileNum);
	}

	public void MapUV (Material material, int tileCountX, int tileCountY, int tileNum)
	{
		GetComponent<Renderer>().sharedMaterial = material;

		// for the tile numbering, we use the 'cyclic' method
		// for example, a 2x4 atlas would have tile numbers:
		// [0][1]
		// [2][3]
		// [4][5]
		// [6][7]
		// find the width and height of each tile in [0,1] UV range
		// for example, if tileCountX is 2, UV tile width is .5f
		var uSize = 1 / (float)tileCountX;
		var vSize = 1 / (float)tileCountY;
		// find the corners of this Tile in UV space
		var uMin = uSize * (tileNum % tileCountX);
		var uMax = uMin + uSize;
		var vMin = vSize * (int)(tileNum / (float)tileCountX);
		var vMax = vMin + vSize;
		// create new array for modified UVs
		var temp_uvs = new Vector2[vertices.Length];

		// loop through the cube's UVs
		// any UV at [0,0] becomes tile's UV min corner
		// any UV at [1,1] becomes tile's UV max corner
        for (var i = 0; i < mesh.uv.Length; i++)
        {
            // store the original UVs
            temp_uvs[i] = default_uvs[i];
            // if any original UV = 0, premap it to tile's UV min corner
            if (temp_uvs[i].x == 0) { temp_uvs[i].x = uMin; }
            // if any original UV = 1, premap it to tile's UV max corner
            if (temp_uvs[i].x == 1) { temp_uvs[i].x = uMax; }
            // if any original UV = 0, premap it to tile's UV min corner
            if (temp_uvs[i].y == 0) { temp_uvs[i].y = vMin; }
            // if any original UV = 1, premap it to tile's UV max corner
            if (temp_uvs[i].y == 1) { temp_uvs[i].y = vMax; }
        }
		// apply temporary UVs
		mesh.uv = temp_uvs;
	}

	public void ResetUVs ()
	{
		// assign the default UV set
		mesh.uv = default_uvs;
	}
}
