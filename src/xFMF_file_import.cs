/*
 * Loads an FMF tile map from a file. It checks a fixed 32-bit header, reads the map sizes into
 * public fields, and then reads the cell values. All results report true on failure. A single
 * shared instance is used, so its size fields describe the last file read.
 */
using System.IO;

/// <summary>
/// FMFファイル読み込みクラス
/// </summary>
internal class xFMF_file_import
{
  //ヘッダー "FMF_"
  private const uint header = 0x5f464d46;

  /// <summary>
  /// Filled from the header by read_file. xChipMap.from_file and xMapBG_bridge read these through
  /// obj after loading.
  /// </summary>
  public int map_width;
  public int map_height;
  public int data_size;
  public int chip_width;
  public int chip_height;
  public int layer_count;
  public int layer_bit;

  private FileStream fs;


  /// <summary>
  /// FMFファイルを開く
  /// 成功で偽を返す
  /// </summary>
  private bool open_file(string _filename)
  {
    try
    {
      fs = new FileStream(_filename, FileMode.Open, FileAccess.Read);
    }
    catch
    {
      return true;
    }
    return false;
  }

  

  private bool read_file(out ushort[][,] _map)
  {
    _map = null;
    var br = new BinaryReader(fs);
    // BinaryReader reads little-endian, so the file's first four bytes must match this constant in
    // that order.
    if (br.ReadUInt32() != header)
      return true;
    // The header is laid out as three int32 values followed by four single bytes, after the
    // initial uint32.
    data_size = br.ReadInt32();
    map_width = br.ReadInt32();
    map_height = br.ReadInt32();
    chip_width = br.ReadByte();
    chip_height = br.ReadByte();
    layer_count = br.ReadByte();
    layer_bit = br.ReadByte();

    // A layer count of 0 is rejected, and _map stays null.
    if (layer_count < 1) return true;

    _map = new ushort[layer_count][,];
    for (int lay = 0; lay < layer_count; lay++)
    {
      _map[lay] = new ushort[map_width, map_height];
      // Cells are stored layer by layer, with y as the outer loop and x as the inner one. For
      // example, two 16-bit layers of 20×15 cells occupy 1200 bytes after the header.
      for (int y = 0; y < map_height; y++)
      {
        for (int x = 0; x < map_width; x++)
        {
          // 16bitの場合
          if (layer_bit == 16)
            _map[lay][x, y] = br.ReadUInt16();
          else // 8bitの場合
            _map[lay][x, y] = (ushort)(br.ReadByte() & 0xff);
        }
      }
    }
    return false;
  }

  private void close_file()
  {
    fs.Close();
  }



  /// <summary>
  /// ファイル読み込み
  /// </summary>
  public bool read_map_data(string _filename, out ushort[][,] _map)
  {
    _map = null;
    // If the open fails, fs is never touched, so there is no stream to close.
    if (open_file(_filename))
    {
      return true;
    }
    // The stream is closed on every path after it was opened, a short file's throw included.
    try
    {
      if (read_file(out _map))
      {
        return true;
      }
    }
    finally
    {
      close_file();
    }
    return false;
  }




  //======================================================================
  // static代わり
  //======================================================================
  public static xFMF_file_import obj; 
  static xFMF_file_import()
  {
    init();
  }

  public static void init()
  {
    // Replaces the shared instance, which discards the sizes read from the previous file.
    obj = new xFMF_file_import();
  }

  public static bool read_map(string _filename, out ushort[][,] _map)
  {
    return obj.read_map_data(_filename, out _map);
  }
}
