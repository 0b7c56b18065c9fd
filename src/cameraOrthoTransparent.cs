/*
 * At start, sets orthographic transparency sorting on this camera. If an object named
 * camerasettings exists, it copies that object's culling mask, field of view and clear flags. It
 * then moves this camera and the two sibling slide cameras to its depth and destroys it.
 */
using System;

[System.Serializable]
public class cameraOrthoTransparent : UnityEngine.MonoBehaviour
{
	public virtual void Start ()
	{
		base.camera.transparencySortMode = UnityEngine.TransparencySortMode.Orthographic;
		UnityEngine.GameObject camsettings = UnityEngine.GameObject.Find("camerasettings");
		if (camsettings != null) {
			base.camera.cullingMask = camsettings.camera.cullingMask;
			base.camera.fieldOfView = camsettings.camera.fieldOfView;
			base.camera.clearFlags = camsettings.camera.clearFlags;
			UnityEngine.GameObject parentcam = base.transform.parent.gameObject;
			// The settings object's world position is converted into the parent's local space. Its
			// z becomes the shared local depth for this camera and both slide children.
			float objletzpos = parentcam.transform.InverseTransformPoint(camsettings.transform.position).z;
			UnityEngine.Vector3 localpos = base.transform.localPosition;
			localpos.z = objletzpos;
			base.transform.localPosition = localpos;
			UnityEngine.Vector3 posdroite = parentcam.transform.Find("cameraslidedroite").localPosition;
			posdroite.z = objletzpos;
			parentcam.transform.Find("cameraslidedroite").localPosition = posdroite;
			UnityEngine.Vector3 posgauche = parentcam.transform.Find("cameraslidegauche").localPosition;
			posgauche.z = objletzpos;
			parentcam.transform.Find("cameraslidegauche").localPosition = posgauche;
			UnityEngine.Object.Destroy(camsettings);
		}
	}
}
