using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class MeshUVAdjust : MonoBehaviour 
{
	public float scaleX = 1.0f;
	public float scaleY = 1.0f;
	public Vector2 scale = new Vector2(1, 1);
	private Vector2[] baseUV = null;

	public virtual void Update () 
	{
		// Reading mesh gives an instance copy; the scaling runs every frame, always from the UVs
		// the mesh had at first.
		Mesh mesh = ((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).mesh;
		if(baseUV == null)
			baseUV = mesh.uv;
		Vector2[] uvArray = new Vector2[baseUV.Length];
		for(int i = 0; i < uvArray.Length; i++)
		{
			uvArray[i] = new Vector2(baseUV[i].x * scale.x, baseUV[i].y * scale.y);
		}
		
		mesh.uv = uvArray;
	}
}
