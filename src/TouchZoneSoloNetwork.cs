/*
 * Tracks one touch in a rectangular zone: contains hit-tests a point against rect, activate
 * records the finger and start point, and resetZone clears them.
 */
using UnityEngine;

[System.Serializable]
public class TouchZoneSoloNetwork {
    
    public Rect rect;
    public Rect maxZone;
    public bool IsActivated;
    public Vector2 beganPosition;
    /// <summary>
    /// Holds -1 while no finger owns the zone.
    /// </summary>
    public int fingerId;
    public Vector2 currPosition;
    public TouchZoneSoloNetwork(Rect rect,Rect maxZone) {
         this.rect=rect;
         this.maxZone=maxZone;
         IsActivated=false;
         fingerId=-1;
         beganPosition= new Vector2(0,0);
    }
    public virtual bool contains(Vector2 touch) {
   return rect.Contains(touch);
   }
    
   public virtual void activate(int fingerIdBegan, Vector2 positionBegan) {
    IsActivated=true;
    beganPosition=positionBegan;
    fingerId=fingerIdBegan;
   }
   
   /// <summary>
   /// Leaves beganPosition untouched; only activate overwrites it.
   /// </summary>
   public virtual void resetZone() {
    IsActivated=false;
    currPosition.x=0;
    currPosition.y=0;
    fingerId=-1;
   }
}
