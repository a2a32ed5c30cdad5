/*
 * Reads a comma-separated text file into one shared jagged array of strings and serves lookups
 * from it through static methods. read makes two passes over the stream: the first counts lines
 * and the second splits each one. pick_string, pick_int and search then index the array by field
 * and line.
 */
using UnityEngine;
using UnityEngine.UI;

// 矩形推奨
class Point
{
	public int x;
	public int y;

	public Point(int _x, int _y) { x = _x; y = _y; }

	public int X { get { return x; } }
	public int Y { get { return y; } }
	public static Point Empty { get { return new Point(0,0); } }
};


class xCsv_access
{
	// csvファイルの行数
	int row;
	/// <summary>
	/// col counts lines, and row holds the field count of the last line read. So access_(_row,
	/// _col) takes a field index and a line index.
	/// </summary>
	int col;
	string[][] csv;

	public xCsv_access()
	{
		row = 0;
		col = 0;
	}

	bool read_(string _filename)
	{
		row = 0;
		col = 0;
		System.IO.StreamReader reader;
		try
		{
			reader = new System.IO.StreamReader(_filename, System.Text.Encoding.GetEncoding("Utf-8"));
		}
		catch (System.Exception ex)
		{
			// Returns true when the file cannot be opened; false means it was read.
			return true;
		}

		while (reader.EndOfStream == false)
		{
			col++;
			row = reader.ReadLine().Split(',').Length;
		}

		// 情報取得ループ
		if (row != 0 && col != 0)
		{
			csv = new string[col][];
			reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
			// a fresh reader skips a byte order mark again, as the first pass did
			reader = new System.IO.StreamReader(reader.BaseStream, reader.CurrentEncoding);
			int worka = 0;
			while (reader.EndOfStream == false)
			{
				csv[worka++] = reader.ReadLine().Split(',');
			}
		}
		reader.Close();
		return false;
	}

	string access_(int _row, int _col)
	{
		if (csv == null) return string.Empty;
		// Lines may differ in length, so each line is bounds-checked on its own, and an
		// out-of-range cell gives an empty string.
		if (_col >= csv.Length || _row >= csv[_col].Length) return string.Empty;
		return csv[_col][_row];
	}

	static xCsv_access obj = new xCsv_access();

	// プロパティ
	public static int Row
	{
		get
		{
			if (obj == null) return 0;
			return obj.row;
		}
	}
	public static int Col
	{
		get
		{
			if (obj == null) return 0;
			return obj.col;
		}
	}

	public static bool read(string _filename)
	{
		if (obj == null) return true;
		return obj.read_(_filename);
	}

	public static string pick_string(int _row, int _col)
	{
		if (obj == null) return string.Empty;
		return obj.access_(_row, _col);
	}

	public static int pick_int(int _row, int _col)
	{
		string work = pick_string(_row, _col);
		if (work == string.Empty) return 0;
		// Empty cells read as 0; other non-numeric text makes int.Parse throw.
		return int.Parse(work);
	}

	public static Point search(string _str)
	{
		if (obj == null) return Point.Empty;
		for (int y = 0; y < obj.col; y++)
		{
			for (int x = 0; x < obj.row; x++)
			{
				string work = obj.access_(x, y);
				if (work == _str)
				{
					return new Point(x, y);
				}
			}
		}
		// A miss returns (0,0), the same value as a match in the first cell.
		return Point.Empty;
	}
}
