/*
 * Serializable int-backed enum with two weapon kinds, stored as 0 and 1.
 */
using System;
using UnityEngine;

[Serializable]
public enum TypeWeapon : int {
    cac = 0,
    balle = 1,
}
