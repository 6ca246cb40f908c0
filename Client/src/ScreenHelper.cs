/*
 * Returns true only for an exact screen size in pixels of 1024x768 or 2048x1536; any other size,
 * including these sizes swapped as height by width, returns false.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class ScreenHelper : Singleton<ScreenHelper>
{
    #region IPAD HD屏适配
    public bool IsIpad()
    {
        if (Screen.width == 1024 && Screen.height == 768)
        {
            return true;
        }
        if (Screen.width == 2048 && Screen.height == 1536)
        {
            return true;
        }
        return false;
    }
    #endregion
}
