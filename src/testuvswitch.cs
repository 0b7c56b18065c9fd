/*
 * At start, swaps the mesh's first and second UV sets. Reading MeshFilter.mesh gives this object
 * its own copy of the mesh, so the shared asset is left as it was.
 */
using UnityEngine;


[System.Serializable]
public class testuvswitch : MonoBehaviour {
	
	
	public	testuvswitch()
	{
		
	}
	
	public virtual void Start()
	{
		MeshFilter curmesh = GetComponent(typeof (MeshFilter)) as MeshFilter;
		Mesh umesh = curmesh.mesh;
		Vector2[] buv = umesh.uv;
		umesh.uv = umesh.uv2;
		umesh.uv2 = buv;
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void Main()
	{
		
	}
}
