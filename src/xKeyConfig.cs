using UnityEngine;

/// <summary>
/// The keys of the seven buttons, for the keyboard and the pad, indexed by KeyNo.
/// </summary>
public class xKeyConfig
{
    public enum KeyNo { LEFT, RIGHT, UP, DOWN, B0, B1, B2 }

    public static KeyCode[] keyWorks = {
        KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow,
        KeyCode.C, KeyCode.Z, KeyCode.X
    };
    // the pad's directions come from the Vertical axis
    public static KeyCode[] padWorks = {
        KeyCode.None, KeyCode.None, KeyCode.None, KeyCode.None,
        KeyCode.JoystickButton0, KeyCode.JoystickButton1, KeyCode.JoystickButton2
    };

    public const string filename = "keyconfig.dat";

    /// <summary>
    /// Takes the key table saved under xGlobal.path, keyboard then pad; without one the defaults
    /// stay.
    /// </summary>
    public static void extend()
    {
        if (xBinaryWriter.open(xGlobal.path + filename)) return;
        for (int i = 0; i < keyWorks.Length; i++) keyWorks[i] = (KeyCode)xBinaryWriter.read();
        for (int i = 0; i < padWorks.Length; i++) padWorks[i] = (KeyCode)xBinaryWriter.read();
        xBinaryWriter.close();
    }
}
