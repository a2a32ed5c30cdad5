/// <summary>
/// FMFチップマップデータ管理クラス
/// </summary>
internal class xChipMap
{
  /// <summary>
  /// One width×height grid per layer, indexed [layer][x, y].
  /// </summary>
  private ushort[][,] data;
  private int layer_count;
  private int map_width;
  private int map_height;


  public bool isActive_uc
  {
    get { return data != null; }
  }

  /// <summary>
  /// Replaces any previous grids with zero-filled ones. For example, create(2, 10, 8) gives two
  /// 10×8 layers.
  /// </summary>
  public void create(int _layer, int _xs, int _ys)
  {
    data = new ushort[_layer][,];
    for (int i = 0; i < data.Length; i++)
    {
      data[i] = new ushort[_xs, _ys];
    }
    layer_count = _layer;
    map_width = _xs;
    map_height = _ys;
  }

  /// <summary>
  /// ファイル読み込み
  /// </summary>
  public bool from_file(string _filename)
  {
    // A true result means failure. In that case data has been set to null by the importer and the
    // stored sizes are left unchanged.
    if (xFMF_file_import.read_map(_filename, out data))
      return true;

    // The sizes come from the importer's shared instance, which holds the header of the file it
    // just read.
    layer_count = xFMF_file_import.obj.layer_count;
    map_width = xFMF_file_import.obj.map_width;
    map_height = xFMF_file_import.obj.map_height;
    return false;
  }

  private bool area_safe(int _xpos,int _ypos)
  {
    // Both bounds are checked, so negative positions count as off-map.
    if (_xpos < 0 || _xpos >= map_width) return false;    
    if (_ypos < 0 || _ypos >= map_height) return false;    
    return true;
  }
  /// <summary>
  /// データセット
  /// </summary>
  public void set_data(int _layer, int _xpos, int _ypos, ushort _dat)
  {
    // Only the upper layer bound is checked. Off-map positions are silently ignored.
    if (_layer >= layer_count) return;
    if (area_safe(_xpos, _ypos))
      data[_layer][_xpos, _ypos] = _dat;
  }

  /// <summary>
  /// データ取得
  /// </summary>
  public ushort get_data(int _layer, int _xpos, int _ypos)
  {
    // Out-of-range layers and positions both read as 0. For example, on a 10×8 map, get_data(0,
    // 10, 3) returns 0.
    if (_layer >= layer_count) return 0;
    if (area_safe(_xpos, _ypos))    
      return data[_layer][_xpos, _ypos];
    return 0;
  }

  /// <summary>
  /// 範囲内をデータで埋める
  /// </summary>
  public void fill_data(int _layer,int _xpos,int _ypos,int _width,int _height,ushort _dat)
  {
    if (_layer >= layer_count) return;

    // Each cell is written through set_data, so the rectangle is clipped to the map. On a 10×8
    // map, filling from (8, 6) with width 4 and height 4 writes only the 2×2 corner. A width or
    // height of zero or less writes nothing.
    for(int y = 0; y < _height; y++)
    {
      for(int x = 0; x < _width; x++)
      {
        set_data(_layer, _xpos + x, _ypos + y, _dat);
      }
    }
  }

  /// <summary>
  /// レイヤーをデータで埋める
  /// </summary>
  public void crear_data(int _layer,ushort _dat)
  {
    if (_layer >= layer_count) return;

    // No bounds check is made here, because the loops stay within map_width×map_height, which
    // match the grids after create or a successful from_file.
    for (int y = 0; y < map_height; y++)
    {
      for (int x = 0; x < map_width; x++)
      {
        data[_layer][x, y] = _dat;
      }
    }
  }

  /// <summary>
  /// 全レイヤーをデータで埋める
  /// </summary>
  public void crear_data_all(ushort _dat)
  {
    for (int lay = 0; lay < layer_count; lay++)
    {
      crear_data(lay, _dat);
    }
  }


  //=================================================
  // static代わり
  //=================================================
  private const int obj_scene_max = 5;
  /// <summary>
  /// Five preset instances, indexed by scene number 0 to 4. Each starts with no data until create
  /// or from_file is called on it.
  /// </summary>
  private static xChipMap[] obj = new xChipMap[obj_scene_max];
  static xChipMap()
  {
    for (int i = 0; i < obj_scene_max; i++)
      obj[i] = new xChipMap();
  }

  /// <summary>
  /// 幅取得
  /// </summary>
  public static int width(int _scene)
  {
    // Only the upper bound is checked here, unlike in scene and the static get_data.
    if (_scene >= obj.Length) return 0;
    return obj[_scene].map_width;
  }

  /// <summary>
  /// 高さ取得
  /// </summary>
  public static int height(int _scene)
  {
    if (_scene >= obj.Length) return 0;
    return obj[_scene].map_height;
  }


  /// <summary>
  /// アクティブかどうか、初期化されていない場合はfalse
  /// </summary>
  public static bool isActive(int _scene)
  {
    if (_scene >= obj.Length) return false;
    return obj[_scene].isActive_uc;
  }

  /// <summary>
  /// シーンインスタンスを返す
  /// </summary>
  public static xChipMap scene(int _scene)
  {
    if (_scene < 0 || _scene >= obj.Length) return null;
    return obj[_scene];
  }

  /// <summary>
  /// new
  /// </summary>
  public static xChipMap _new()
  {
    // The new instance is not stored in the scene table.
    return new xChipMap();
  }

  /// <summary>
  /// new create
  /// </summary>
  public static xChipMap _new_create(int _layer, int _width, int _height)
  {
    xChipMap tmp = new xChipMap();
    if (tmp != null)
      tmp.create(_layer,_width,_height);
    return tmp;
  }

  /// <summary>
  /// データ取得(シーン指定)
  /// </summary>
  public static ushort get_data(int _scene, int _layer, int _xpos, int _ypos)
  {
    // This four-argument overload looks up the scene and then calls the instance's three-argument
    // get_data, so out-of-range values at either step give 0.
    if (_scene < 0 || _scene >= obj.Length) return 0;
    return obj[_scene].get_data(_layer, _xpos, _ypos);
  }

}
