/*
 * Movement contract with begin, do and end hooks for each of four directions: left, right, up and
 * down.
 */
using UnityEngine;
using UnityEngine.Networking;

public interface movableObject
{
    void beginLeft();
    void beginRight();
    void beginUp();
    void beginDown();

    void doLeft();
    void doRight();
    void doUp();
    void doDown();

    void endLeft();
    void endRight();
    void endUp();
    void endDown();
}
