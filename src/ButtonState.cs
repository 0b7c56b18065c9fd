/*
 * Swaps a GUITexture between an off and a touched texture, recording the choice in state (0 off, 1
 * touched). When isScaled, touching tweens the scale toward toScale over one second, and going off
 * stops that tween and collapses the scale. turnOn and turnOff show or hide the texture together
 * with this component.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonState : MonoBehaviour
{
    public Texture2D textureoff;
    public Texture2D texturetouch;
    public int state;

    public bool isScaled;
    public float toScale;

    public ButtonState()
    {
    }

    public virtual void Start()
    {
        // Every button begins off, so a scaled button starts at zero scale.
        setOff();
    }

    public virtual bool isTouched()
    {
        // Any nonzero state counts as touched.
        return state != 0;
    }

    public virtual void setTouched()
    {
        if (isScaled)
            iTween.ScaleTo(gameObject, new Vector3(toScale, toScale, 0), 1.0f);
        this.state = 1;
        guiTexture.texture = this.texturetouch;
    }

    public virtual void setOff()
    {
        if (isScaled)
        {
            iTween.Stop(this.gameObject);
            // Zero scale hides a scaled button until setTouched tweens it back up.
            transform.localScale = new Vector3(0, 0, 0);
        }
        this.state = 0;
        GetComponent <GUITexture>().texture = this.textureoff;
    }

    public virtual void turnOn()
    {
        GetComponent <GUITexture>().enabled = true;
        this.enabled = true;
    }

    public virtual void turnOff()
    {
        this.state = 0;
        guiTexture.texture = this.textureoff;
        guiTexture.enabled = false;
        this.enabled = false;
    }

    public virtual bool isOn()
    {
        return GetComponent <GUITexture>().enabled;
    }

    public virtual bool isHit(Vector3 touchVector)
    {
        bool result = guiTexture.HitTest(touchVector);
        return result;
    }

    public virtual void Main()
    {
    }
}
