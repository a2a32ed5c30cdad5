using UnityEngine;

/// <summary>
/// Load list. LoadStatus hands it a row's number, which is the slot's index in xGlobal.filename.
/// </summary>
public class xLoadGame : MonoBehaviour
{
    //クリックイベント
    public void click_point(int _child)
    {
        // An empty slot changes nothing, so the game keeps holding.
        if (xBinaryWriter.open(xGlobal.path + xGlobal.filename[_child])) return;
        uint[] data = new uint[11];
        for (int i = 0; i < data.Length; i++) data[i] = xBinaryWriter.read();
        xBinaryWriter.close();

        // The layout xGameMain writes: stage in entry 1, hp max in 6, play time in 10.
        xGameMain.thisClass.nowStage = data[1];
        xGameMain.thisClass.hpMax = data[6];
        xGlobal.play_time = data[10];
        xGameMain.isLoad_start = false;
        xGameMain.hold = false;
    }
}
