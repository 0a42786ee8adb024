/*
 * Batches many UI quads into one mesh on this object so a menu draws with a single material. setUp
 * must run first to add the MeshFilter and MeshRenderer. After it, addSprite appends quads to
 * local arrays, updateMesh pushes them to the mesh, clearMesh empties both, and modifySpriteUV
 * replaces one quad's texture coordinates in place. loadTextures, for derived classes, reads a
 * JSON atlas into named pixel rectangles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIManagerSprites : MonoBehaviour
{

	/// <summary>
	/// Z coordinate given to every vertex this object adds.
	/// </summary>
	public int layerDepth = 10;

	public float textureSize = 1024;

	public Material uiMaterial;
	internal MeshRenderer meshRenderer;
	MeshFilter meshFilter;
	Mesh mesh;
	int spriteCount;
	/// <summary>
	/// Arrays start empty and grow in addSprite; each sprite owns 4 vertices, 4 UVs and 6 triangle
	/// indices, starting at index*4 and index*6.
	/// </summary>
	Vector3[] vertices = new Vector3[0];
	Vector2[] uvs = new Vector2[0];
	int[] triIndices = new int[0];

	/// <summary>
	/// When false, setUp gives this object its own copy of uiMaterial so later changes to it affect
	/// only this object; when true, the inspector material is shared.
	/// </summary>
	public bool doNotDuplicateMaterial = false;

	protected Dictionary<string, CUISpriteInfo> textures;
	protected CUISpriteArea[] spriteAreas;
	
	/// <summary>
	/// Must run before the other methods here, since it creates the mesh they write to.
	/// </summary>
	internal void setUp ()
	{
		meshFilter = gameObject.AddComponent<MeshFilter>();
		meshRenderer = gameObject.AddComponent<MeshRenderer>();
		mesh = meshFilter.mesh;
		if(!doNotDuplicateMaterial)
		{
			Material m = new Material(uiMaterial.shader);
			m.CopyPropertiesFromMaterial(uiMaterial);
			uiMaterial = m;
			meshRenderer.renderer.material = uiMaterial;
		}
		else
		{
			meshRenderer.renderer.sharedMaterial = uiMaterial;
		}
	}
	
	internal void addSprite (CUISpriteArea area)
	{
		int newSpriteIndex = spriteCount;
		int vertIndex = newSpriteIndex * 4;
		int index = newSpriteIndex * 6;
		
		spriteCount += 1;
		
		// A grow sets capacity exactly to the new count, and clearMesh resets to empty arrays, so
		// every add reallocates and copies the old data.
		if (spriteCount * 4 > vertices.Length) {
			Vector3[] newVertices = vertices;
			vertices = new Vector3[spriteCount*4];
			newVertices.CopyTo (vertices, 0);
			Vector2[] newUVs = uvs;
			uvs = new Vector2[spriteCount*4];
			newUVs.CopyTo (uvs, 0);
			int[] newIndices = triIndices;
			triIndices = new int[spriteCount*6];
			newIndices.CopyTo (triIndices, 0);
		}
		
		// Corners go min-min, max-min, max-max, min-max, and the UVs use the same order so each
		// corner samples the matching atlas corner.
		vertices [vertIndex] = new Vector3 (area.veXMin, area.veYMin, layerDepth);
		vertices [vertIndex + 1] = new Vector3 (area.veXMax, area.veYMin, layerDepth);
		vertices [vertIndex + 2] = new Vector3 (area.veXMax, area.veYMax, layerDepth);
		vertices [vertIndex + 3] = new Vector3 (area.veXMin, area.veYMax, layerDepth);
		
		uvs [vertIndex] = new Vector2 (area.uvXMin, area.uvYMin);
		uvs [vertIndex + 1] = new Vector2 (area.uvXMax, area.uvYMin);
		uvs [vertIndex + 2] = new Vector2 (area.uvXMax, area.uvYMax);
		uvs [vertIndex + 3] = new Vector2 (area.uvXMin, area.uvYMax);
		
		// Two triangles, (0,1,3) and (3,1,2), per quad; sprite 2 uses vertices 8 to 11 and writes
		// 8,9,11,11,9,10 at indices 12 to 17.
		triIndices [index] = vertIndex;
		triIndices [index + 1] = vertIndex + 1;
		triIndices [index + 2] = vertIndex + 3;
		
		triIndices [index + 3] = vertIndex + 3;
		triIndices [index + 4] = vertIndex + 1;
		triIndices [index + 5] = vertIndex + 2;
	}
	
	/// <summary>
	/// Nothing added shows until this runs. Clear comes first, and vertices are assigned before
	/// triangles, so triangle indices never point past the vertex array.
	/// </summary>
	internal void updateMesh ()
	{
		mesh.Clear ();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = triIndices;
		mesh.RecalculateBounds ();
	}
	
	/// <summary>
	/// Resetting the count makes the next addSprite write at index 0 again.
	/// </summary>
	internal void clearMesh ()
	{
		mesh.Clear (false);
		vertices = new Vector3[] { };
		uvs = new Vector2[] { };
		triIndices = new int[] { };
		spriteCount = 0;
	}
	
	/// <summary>
	/// Changes only the UVs of an existing sprite and pushes them straight to the mesh; spriteIndex
	/// must be below spriteCount and updateMesh must already have set a vertex array of the same
	/// length.
	/// </summary>
	protected void modifySpriteUV (int spriteIndex, CUISpriteArea area)
	{
		int vertIndex = spriteIndex * 4;
		uvs [vertIndex] = new Vector2 (area.uvXMin, area.uvYMin);
		uvs [vertIndex + 1] = new Vector2 (area.uvXMax, area.uvYMin);
		uvs [vertIndex + 2] = new Vector2 (area.uvXMax, area.uvYMax);
		uvs [vertIndex + 3] = new Vector2 (area.uvXMin, area.uvYMax);
		
		mesh.uv = uvs;
	}

	/// <summary>
	/// Expects a text asset whose JSON has a frames object mapping each name to a frame with pixel
	/// x, y, w and h; that name becomes the key. Unused assets are unloaded afterwards.
	/// </summary>
	protected Dictionary<string, CUISpriteInfo> loadTextures (string filename)
	{
		Dictionary<string, CUISpriteInfo> output = new Dictionary<string, CUISpriteInfo> ();
		TextAsset txt = Resources.Load (filename,typeof(TextAsset)) as TextAsset;
		string txtData = txt.text;
		Hashtable decodedData = MiniJsonExtensions.hashtableFromJson (txtData);
		IDictionary imageMap = (IDictionary)decodedData ["frames"];
		
		foreach (DictionaryEntry element in imageMap) {
			IDictionary frameItem = (IDictionary)((IDictionary)element.Value) ["frame"];
			
			int x = Int32.Parse (frameItem ["x"].ToString ());
			int y = Int32.Parse (frameItem ["y"].ToString ());
			int w = Int32.Parse (frameItem ["w"].ToString ());
			int h = Int32.Parse (frameItem ["h"].ToString ());
			
			CUISpriteInfo inf;
			inf.frameX = x;
			inf.frameY = y;
			inf.frameW = w;
			inf.frameH = h;
			
			output.Add (element.Key.ToString (), inf);
		}
		txt = null;
		Resources.UnloadUnusedAssets ();
		return output;
	}
}
