/*
 * Sets the gameplay falling flag while a collider is inside and clears it on exit.
 */
using UnityEngine;

public class FallingTrigger : MonoBehaviour {
    void OnTriggerEnter(Collider other)
    {
        GamePlayController.Instance._isFalling = true;
    }

    void OnTriggerExit(Collider other)
    {
        GamePlayController.Instance._isFalling = false;
    }
}
