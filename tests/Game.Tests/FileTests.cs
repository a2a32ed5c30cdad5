/*
 * Tests the file helpers against files made in the test folder. The binary reader is checked for
 * byte order, for what it returns past the end and for a missing file, and the log for truncating
 * and then appending. The CSV reader is checked for its counts, picks and search. fmf builds map
 * files in memory so the FMF import and xChipMap's bounds, fills and clears can be checked.
 */
using System.IO;
using Xunit;

public class FileTests : xTestBase
{
    [Fact]
    public void binary_writer_writes_low_byte_first_and_reads_zero_or_ff_past_the_data()
    {
        write(dir + "b", 0x12345678, 7);
        // Each value is four bytes with the low byte first, so 0x12345678 becomes 78 56 34 12.
        Assert.Equal(new byte[] { 0x78, 0x56, 0x34, 0x12, 7, 0, 0, 0 }, File.ReadAllBytes(dir + "b"));
        // open gives false when the file opened and true when it did not, as the missing file
        // below shows.
        Assert.False(xBinaryWriter.open(dir + "b"));
        Assert.Equal(0x12345678u, xBinaryWriter.read());
        Assert.Equal(7u, xBinaryWriter.read());
        Assert.Equal(0xffffffffu, xBinaryWriter.read());
        xBinaryWriter.close();

        File.WriteAllBytes(dir + "short", new byte[] { 1, 2 });
        xBinaryWriter.open(dir + "short");
        // The two bytes fill the low end and the two missing bytes read as ff, so 01 02 gives
        // 0xffff0201.
        Assert.Equal(0xffff0201u, xBinaryWriter.read());
        xBinaryWriter.close();

        Assert.True(xBinaryWriter.open(dir + "missing"));
        Assert.Equal(0u, xBinaryWriter.read());
    }

    [Fact]
    public void log_is_created_empty_then_appended_a_line_at_a_time()
    {
        File.WriteAllText(dir + "log", "old\n");
        xLogOut.create(dir + "log");
        Assert.Equal("", File.ReadAllText(dir + "log"));
        xLogOut.append("one");
        xLogOut.append("two");
        Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(dir + "log"));
    }

    [Fact]
    public void csv_counts_fields_and_lines_picks_and_searches()
    {
        File.WriteAllText(dir + "c.csv", "a,b,c\n1,,3\n");
        Assert.False(xCsv_access.read(dir + "c.csv"));
        // Row counts the fields in a line (3) and Col counts the lines (2); picks take the field
        // first and the line second.
        Assert.Equal(3, xCsv_access.Row);
        Assert.Equal(2, xCsv_access.Col);
        Assert.Equal("b", xCsv_access.pick_string(1, 0));
        Assert.Equal(3, xCsv_access.pick_int(2, 1));
        Assert.Equal(0, xCsv_access.pick_int(1, 1));
        Assert.Equal("", xCsv_access.pick_string(3, 0));
        // search gives X as the field and Y as the line. A miss gives (0, 0), which is the same
        // point as the first cell.
        Point p = xCsv_access.search("3");
        Assert.Equal((2, 1), (p.X, p.Y));
        p = xCsv_access.search("zz");
        Assert.Equal((0, 0), (p.X, p.Y));
        // the reader lets the file go; a byte order mark is no part of the first cell, and a
        // shorter line in the middle reads as empty cells
        File.Open(dir + "c.csv", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        File.WriteAllText(dir + "c.csv", "a,b,c\n\n1,,3\n", new System.Text.UTF8Encoding(true));
        Assert.False(xCsv_access.read(dir + "c.csv"));
        Assert.Equal("a", xCsv_access.pick_string(0, 0));
        Assert.Equal("", xCsv_access.pick_string(1, 1));
        p = xCsv_access.search("3");
        Assert.Equal((2, 2), (p.X, p.Y));
        Assert.True(xCsv_access.read(dir + "missing.csv"));
    }

    // an FMF file: header, sizes, chip size, layers, bits, then the cells
    public static byte[] fmf(int _width, int _height, int _layers, int _bits, params ushort[] _cells)
    {
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        w.Write(0x5f464d46u);
        // The data size is cells times bits over eight, so 12 cells at 8 bits give 12 bytes and 2
        // cells at 16 bits give 4.
        w.Write(_cells.Length * _bits / 8);
        w.Write(_width);
        w.Write(_height);
        w.Write(new byte[] { 16, 16, (byte)_layers, (byte)_bits });
        foreach (ushort c in _cells)
            if (_bits == 16) w.Write(c); else w.Write((byte)c);
        return m.ToArray();
    }

    [Fact]
    public void fmf_import_reads_8_and_16_bit_layers_and_refuses_bad_files()
    {
        xChipMap map = xChipMap._new();
        File.WriteAllBytes(dir + "8.fmf", fmf(3, 2, 2, 8, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12));
        Assert.False(map.from_file(dir + "8.fmf"));
        // The layers follow one another row by row, so layer 0, x 2, y 1 is cell 1 * 3 + 2 = 5,
        // whose value is 6.
        Assert.Equal(6, map.get_data(0, 2, 1));
        Assert.Equal(8, map.get_data(1, 1, 0));
        Assert.Equal(16, xFMF_file_import.obj.chip_width);

        File.WriteAllBytes(dir + "16.fmf", fmf(2, 1, 1, 16, 300, 1000));
        Assert.False(map.from_file(dir + "16.fmf"));
        // 300 and 1000 survive because 16-bit cells are kept whole, and the missing layer 1 reads
        // as 0.
        Assert.Equal(1000, map.get_data(0, 1, 0));
        Assert.Equal(0, map.get_data(1, 0, 0));

        File.WriteAllBytes(dir + "0.fmf", fmf(2, 1, 0, 8));
        // A file with no layers is refused and leaves the map inactive.
        Assert.True(map.from_file(dir + "0.fmf"));
        Assert.False(map.isActive_uc);
        byte[] bad = fmf(1, 1, 1, 8, 1);
        bad[0] = 0;
        File.WriteAllBytes(dir + "bad.fmf", bad);
        Assert.True(map.from_file(dir + "bad.fmf"));
        Assert.True(map.from_file(dir + "missing.fmf"));
    }

    [Fact]
    public void chip_map_keeps_to_its_bounds_fills_and_clears()
    {
        xChipMap map = xChipMap._new_create(2, 4, 3);
        // Out-of-bounds writes are dropped and out-of-bounds reads give 0, here x 4 on a four-wide
        // map and layer 2 of two layers.
        map.set_data(0, 4, 0, 9);
        map.set_data(2, 0, 0, 9);
        Assert.Equal(0, map.get_data(0, 4, 0));
        Assert.Equal(0, map.get_data(0, -1, 0));
        Assert.Equal(0, map.get_data(2, 0, 0));

        // The fill is clipped to the map: (3, 2) on layer 1 gets 7 while (1, 1) keeps 0.
        map.fill_data(1, 2, 1, 5, 5, 7);
        Assert.Equal(7, map.get_data(1, 3, 2));
        Assert.Equal(0, map.get_data(1, 1, 1));
        // crear_data sets one layer to the value; crear_data_all sets every layer.
        map.crear_data(0, 3);
        Assert.Equal(3, map.get_data(0, 3, 2));
        Assert.Equal(7, map.get_data(1, 3, 2));
        map.crear_data_all(1);
        Assert.Equal(1, map.get_data(1, 0, 0));

        // Index 4 gives a map while 5 and -1 give null, and the static readers give false or 0 for
        // an index with no map.
        Assert.NotNull(xChipMap.scene(4));
        Assert.Null(xChipMap.scene(5));
        Assert.Null(xChipMap.scene(-1));
        Assert.False(xChipMap.isActive(5));
        Assert.Equal(0, xChipMap.width(5));
        Assert.Equal(0, xChipMap.get_data(-1, 0, 0, 0));
    }
}
