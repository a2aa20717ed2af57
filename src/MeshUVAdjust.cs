using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class MeshUVAdjust : MonoBehaviour 
{
	public float scaleX = 1.0f;
	public float scaleY = 1.0f;
	public Vector2 scale = new Vector2(1, 1);

	public virtual void Update () 
	{
		// Reading mesh gives an instance copy, and the scaling runs every frame, so the UVs keep
		// multiplying.
		Mesh mesh = ((MeshFilter)gameObject.GetComponent(typeof(MeshFilter))).mesh;
		Vector2[] uvArray = mesh.uv;
		for(int i = 0; i < uvArray.Length; i++)
		{
			// Only scale.x is used, applied to both axes.
			uvArray[i] *= scale.x;
		}
		
		mesh.uv = uvArray;
	}
}
