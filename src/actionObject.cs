/*
 * Contract for objects reacting to a press, via doActionDown, and a release, via doActionUp.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public interface actionObject
{
    void doActionDown();
    void doActionUp();
}
