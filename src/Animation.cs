/*
 * Destroys the whole GameObject it sits on when OnAnimationFinish is called.
 */
using UnityEngine;

public class Animation : MonoBehaviour
{
    void OnAnimationFinish()
    {
        Destroy(gameObject);
    }
}
