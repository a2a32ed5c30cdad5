using UnityEngine;

/// <summary>
/// Values that every scene shares.
/// </summary>
public class xGlobal
{
    // play time in frames: the title resets it, GameMain counts it
    public static uint play_time;
    // the save folder
    public static string path = Application.persistentDataPath + "/";
    // the save slots, one row each in the save and load lists
    public static string[] filename = {
        "save00.dat", "save01.dat", "save02.dat", "save03.dat", "save04.dat",
        "save05.dat", "save06.dat", "save07.dat", "save08.dat", "save09.dat",
        "save10.dat", "save11.dat", "save12.dat", "save13.dat", "save14.dat",
    };
}
