using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Xunit;

// the scripts share static state, as in the player
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets an empty save folder, the default keys and the menus' shared values reset.
/// </summary>
public class xTestBase : System.IDisposable
{
    static readonly KeyCode[] keys = (KeyCode[])xKeyConfig.keyWorks.Clone();
    static readonly KeyCode[] pads = (KeyCode[])xKeyConfig.padWorks.Clone();
    protected string dir = Directory.CreateTempSubdirectory().FullName + "/";

    public xTestBase()
    {
        xGlobal.path = dir;
        xGlobal.play_time = 0;
        xGameMain.hold = false;
        xGameMain.isLoad_start = false;
        xGameMain.save_filename = string.Empty;
        Input.held.Clear();
    }

    public void Dispose()
    {
        keys.CopyTo(xKeyConfig.keyWorks, 0);
        pads.CopyTo(xKeyConfig.padWorks, 0);
        Directory.Delete(dir, true);
    }

    protected static string scene() { return SceneManager.GetActiveScene().name; }
    protected static Color image(string _name) { return GameObject.Find(_name).GetComponent<Image>().color; }
    protected static TextMeshProUGUI text(string _path) { return GameObject.Find(_path).GetComponent<TextMeshProUGUI>(); }

    protected static void write(string _file, params uint[] _values)
    {
        xBinaryWriter.create(_file);
        foreach (uint v in _values) xBinaryWriter.write(v);
        xBinaryWriter.close();
    }

    // a save file as xGameMain writes it
    protected void save(int _slot, uint _stage, uint _hpMax, uint _time)
    {
        write(dir + xGlobal.filename[_slot], 0, _stage, 0, 0, 0, 0, _hpMax, 0, 0, 0, _time);
    }

    // place or time of a row of the save list
    protected static TextMeshProUGUI cell(int _row, string _name)
    {
        return GameObject.Find("Content").transform.GetChild(_row).Find("Panel/" + _name).GetComponent<TextMeshProUGUI>();
    }
}
