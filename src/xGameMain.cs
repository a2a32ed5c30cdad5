using UnityEngine;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;
using TMPro;

/// <summary>
/// The GameMain scene's script: the stage table, the play time and the save file.
/// </summary>
public class xGameMain : MonoBehaviour
{
  public static float bg_posx;
  public static xGameMain thisClass;
  // set by the difficulty menu
  public static int request_hpMax;
  // while held the play time stops
  public static bool hold;
  // set by the title's Load Game: hold until a row of the load list is chosen
  public static bool isLoad_start;
  // set by the save list: the file to write
  public static string save_filename = string.Empty;

  // the stage table, csv_data[field, line]; field 12 is the stage's name
  public string[,] csv_data;
  public uint nowStage;
  public uint hpMax;

  void Awake()
  {
    thisClass = this;
    xCsv_access.read(Application.streamingAssetsPath + "/stage.csv");
    csv_data = new string[xCsv_access.Row, xCsv_access.Col];
    for (int y = 0; y < xCsv_access.Col; y++)
      for (int x = 0; x < xCsv_access.Row; x++)
        csv_data[x, y] = xCsv_access.pick_string(x, y);
  }

  void Start()
  {
    hpMax = (uint)request_hpMax;
    nowStage = 0;
    hold = isLoad_start;
  }

  void Update()
  {
    if (hold == false) xGlobal.play_time++;
    if (save_filename == string.Empty) return;

    // eleven values: stage in entry 1, hp max in 6, play time in 10
    xBinaryWriter.create(save_filename);
    for (int i = 0; i < 11; i++)
      xBinaryWriter.write(i == 1 ? nowStage : i == 6 ? hpMax : i == 10 ? xGlobal.play_time : 0);
    xBinaryWriter.close();
    save_filename = string.Empty;
  }
}

internal struct sDrop_item
{
  public float wx,wy;

  /// <summary>
  /// Screen-relative position: world x minus the background scroll offset.
  /// </summary>
  public float x {
    get { return wx - xGameMain.bg_posx; }
  }
  public float y {
    get { return wy; }
  }
  public bool isActive;
  public GameObject obj;
  public sItem item;
}

/// <summary>
/// The item that a drop carries.
/// </summary>
internal struct sItem
{
}

internal struct sEnemy
{
  public float wx, wy;
  public float x {
    get { return wx - xGameMain.bg_posx; }
  }

  public bool isActive;
  public int hp;
  public int damageCounter;
  public GameObject obj;
  public float speed;
  public int attack;
  public int start_posx,start_posy;
  public int type;
  public float hit_size,week_size;
  public bool isWeekHit;
}

internal struct sPos
{
  public int x, y;
  public sPos(int _sx, int _sy)
  { x = _sx; y = _sy; }
  /// <summary>
  /// Uses -1, -1 as the no-position marker, which is outside any valid map cell.
  /// </summary>
  public static sPos Empty
  { get { return new sPos(-1, -1); } }
}
