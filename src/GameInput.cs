/*
 * Single "OK" check shared by scenario nodes, covering confirm keys, the Fire1 button and a
 * synthetic press raised from code.
 */
using UnityEngine;

public static class GameInput
{
    /// <summary>
    /// -1 means no fake press pending: -1 + 0.1 is below any realtimeSinceStartup, so the check
    /// fails.
    /// </summary>
    private static float fakePressedOKTime = -1;

    public static void FakePressOK()
    {
        fakePressedOKTime = Time.realtimeSinceStartup;
    }

    public static bool OKPressed()
    {
        // A fake press counts once, and only within 0.1 real seconds. It is cleared on read, and
        // real time ignores timeScale.
        if (Time.realtimeSinceStartup < fakePressedOKTime + 0.1f)
        {
            fakePressedOKTime = -1;
            return true;
        }

        return Input.GetKeyDown(KeyCode.Space) ||
               Input.GetKeyDown(KeyCode.Return) ||
               Input.GetKeyDown(KeyCode.KeypadEnter) ||
               Input.GetKeyDown(KeyCode.Z) ||
               Input.GetButtonDown("Fire1");
    }
}
