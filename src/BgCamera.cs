/*
 * Awake destroys the GameObject this component is on as soon as it wakes; IsMajorIPhoneDevice
 * matches only three exact portrait resolutions.
 */
using UnityEngine;

public class BgCamera:MonoBehaviour
{
    void Awake()
    {
        Destroy(this.gameObject);
    }

    bool IsMajorIPhoneDevice()
    {
        if (Screen.width == 640 && Screen.height == 1136)
        {
            return true;
        }

        if (Screen.width == 750 && Screen.height == 1334)
        {
            return true;
        }

        if (Screen.width == 1080 && Screen.height == 1920)
        {
            return true;
        }

        return false;
    }
}
