using UnityEngine;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;
using TMPro;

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
