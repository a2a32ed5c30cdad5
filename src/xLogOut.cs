/*
 * Writes a plain text log. create empties or makes the file, closes it at once and remembers its
 * name. Each append reopens that file in append mode, writes one line and closes it again, so
 * every message is on disk before the call returns. append relies on the name stored by create, so
 * create must come first.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 簡易ログ出力
/// </summary>
public class xLogOut {
    private FileStream fs;
    private StreamWriter sw;
    private string filename;

    /// <summary>
    /// A single shared instance that keeps the current filename between calls.
    /// </summary>
    static xLogOut lg = new xLogOut();

    /// <summary>
    /// ログファイルの作成
    /// </summary>
    public static void create (string _filename)
    {
        lg.create_file(_filename);
        lg.close_file();
    }

    /// <summary>
    /// ログファイルにメッセージを追記
    /// </summary>
    public static void append (string _mess)
    {
        lg.append_file();
        lg.write_message(_mess);
        lg.close_file();
    }

    /// <summary>
    /// ログファイルの新規作成
    /// </summary>
    private void create_file(string _filename)
    {
        fs = new FileStream(_filename, FileMode.Create);
        sw = new StreamWriter(fs);
        filename = _filename;
    }

    /// <summary>
    /// ログファイルに追記モードで開く
    /// </summary>
    private void append_file()
    {
        fs = new FileStream(filename, FileMode.Append);
        sw = new StreamWriter(fs);

    }

    /// <summary>
    /// ファイルを閉じる
    /// </summary>
    private void close_file()
    {
        // The writer is closed before the stream, so buffered text is written out first.
        sw.Close();
        fs.Close();
    }

    /// <summary>
    /// メッセージをファイルに書き込む
    /// </summary>
    private void write_message(string _mess)
    {
        sw.WriteLine(_mess);
    }
}
