/*
 * Callback contract that receives the caisseFall instance when it is picked up.
 */
using UnityEngine;
using UnityEngine.Networking;

public interface caisseListener {
    void caissePickedUp(caisseFall caisse);
}
