/*
 * Draws editor gizmo lines from the object out to dist units along its local positive and negative
 * x axes.
 */
using System;

[System.Serializable]
public class gizmoviewer : UnityEngine.MonoBehaviour
{
	public float dist;
	
	public virtual void OnDrawGizmos ()
	{
		UnityEngine.Gizmos.DrawLine(base.transform.position, base.transform.TransformPoint(new UnityEngine.Vector3(dist, 0, 0)));
		UnityEngine.Gizmos.DrawLine(base.transform.position, base.transform.TransformPoint(new UnityEngine.Vector3(-dist, 0, 0)));
	}
}
