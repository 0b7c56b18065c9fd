/*
 * Displays the last measured ping to the first network connection as a GUI label.
 */
using UnityEngine;

[System.Serializable]
public class showping : MonoBehaviour {
    public virtual void OnGUI() {
        // With no connection, indexing connections[0] would fail, so no label is drawn.
        if (Network.connections.Length >= 1){
            GUILayout.Label("Ping :" + Network.GetLastPing(Network.connections[0]));
        }
    }
}
