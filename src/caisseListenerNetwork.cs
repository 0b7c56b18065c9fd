/*
 * Same pickup callback as caisseListener, but it receives a caisseFallNetwork instead.
 */
using UnityEngine;
using UnityEngine.Networking;

public interface caisseListenerNetwork
{
    void caissePickedUp(caisseFallNetwork caisse);
}
