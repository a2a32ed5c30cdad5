/*
 * Reads and writes unsigned 32-bit values to one file at a time through a single shared hidden
 * instance. Callers must call open or create first, then write or read in sequence, then close.
 * open and create return true on failure and false on success. After a failed open, write does
 * nothing and read returns 0.
 */
using System.IO;
using UnityEngine;

public class xBinaryWriter {
    private FileStream fs;
    private string filename;
    private bool isError;

    /// <summary>
    /// The one instance behind all the static calls, so its stream and error flag are shared by
    /// every caller.
    /// </summary>
    static private xBinaryWriter bw = new xBinaryWriter();

    public static bool open(string _filename)
    {
        return bw.open_file(_filename);
    }

    public static bool create (string _filename)
    {
        return bw.create_file (_filename);
    }
    
    public static void close()
    {
        bw.close_file();
    }
    public static void write(uint _long)
    {
        bw.write_long(_long);
    }
    public static uint read()
    {
        return bw.read_long();
    }

    /// <summary>
    /// Only a missing file is caught. Any other open error propagates as an exception.
    /// </summary>
    private bool open_file(string _filename)
    {
        try
        {
            fs = new FileStream(_filename, FileMode.Open);
            filename = _filename;
            isError = false;
        }
        catch (FileNotFoundException)
        {
            isError = true;
        }
        return isError;
    }

    private bool create_file(string _filename)
    {
        fs = new FileStream(_filename, FileMode.Create);
        filename = _filename;
        isError = false;
        return isError;
    }

    private void close_file()
    {
        fs.Close ();
    }

    /// <summary>
    /// Least significant byte first. For example, 0x12345678 is written as the bytes 78 56 34 12.
    /// </summary>
    private void write_long(uint data)
    {
        if (isError)
        { return; }
        fs.WriteByte((byte)((data >> 0) & 0xff));
        fs.WriteByte((byte)((data >> 8) & 0xff));
        fs.WriteByte((byte)((data >> 16) & 0xff));
        fs.WriteByte((byte)((data >> 24) & 0xff));
    }

    /// <summary>
    /// The bytes are combined in the same little-endian order that write_long uses, so a value
    /// written and then read back at the same position comes out unchanged.
    /// </summary>
    private uint read_long ()
    {
        if (isError)
        { return 0; }
        return (uint)(
            0 |
            ((fs.ReadByte() & 0xff) << 0) |
            ((fs.ReadByte() & 0xff) << 8) |
            ((fs.ReadByte() & 0xff) << 16) |
            ((fs.ReadByte() & 0xff) << 24)
            );
    }
}
