/*
 * Opens a market link when any touch ends inside this object's GUI texture, checked each frame.
 */
using UnityEngine;

[System.Serializable]
public class Rate : MonoBehaviour {
		// Update is called once per frame
		public virtual void  Update (){
						foreach (Touch touch in Input.touches) {
								// Acting only on release means one tap opens the link once.
								if (touch.phase == TouchPhase.Ended) {
										if (guiTexture.HitTest (touch.position)) {
												Application.OpenURL ("market://details?id=YOUR_APP_ID");
										}
								}
						}
				}
		public virtual void  Main (){
				}
}
