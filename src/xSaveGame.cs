/*
 * Builds a scrolling list of save slots and lets the player pick one by keyboard, by pad, or by
 * calls to the public click_point. Start probes each entry of xGlobal.filename, reads play time,
 * stage and a max-HP value from fixed positions in the file, and instantiates one prefab row per
 * slot. Update runs a small state machine on turn and turn_wait, and input is read only while turn
 * is 0. Choosing a slot stores its path in xGameMain.save_filename, then 90 frames later
 * xGameMain.hold is cleared. The select index, the highlight and the scrollbar value are kept in
 * step through draw_select and exec_scroll.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class xSaveGame : MonoBehaviour
{
    public GameObject pre_sample;
    GameObject Content;
    GameObject Vber;
    /// <summary>
    /// One row per entry of xGlobal.filename, in the same order, so stack[i] and filename[i]
    /// describe the same slot.
    /// </summary>
    GameObject[] stack;
    /// <summary>
    /// Starts at 0 and rises by one per row, so each row's LoadStatus.number equals its index in
    /// stack.
    /// </summary>
    int child_number;
    bool[] fileAccess;
    AudioSource sound;
    public AudioClip wav1;
    /// <summary>
    /// State of the Update state machine; 0 means idle and accepting input.
    /// </summary>
    int turn;
    /// <summary>
    /// Frames left before the state machine may step again.
    /// </summary>
    int turn_wait;
    int select;
    bool joy_up_cache;
    bool joy_down_cache;
    float v_value;
    /// <summary>
    /// Number of rows treated as one page when computing the scroll position.
    /// </summary>
    const int vsc_lim = 5;
    /// <summary>
    /// Applied by draw_select, so it must be updated before draw_select runs.
    /// </summary>
    float scroll_pos;

    // Start is called before the first frame update
    void Start()
    {
        this.child_number = 0;

        //プレハブ生成位置
        this.Content = GameObject.Find("Content");
        this.Vber = GameObject.Find("Scrollbar Vertical");
        this.sound = GetComponent<AudioSource>();

        stack = new GameObject[xGlobal.filename.Length];
        fileAccess = new bool[xGlobal.filename.Length];

        int i = 0;
        foreach (string file in xGlobal.filename)
        {
            // A missing file still gets a "noData" row, so the list length always equals
            // xGlobal.filename.Length.
            if(System.IO.File.Exists(xGlobal.path + file) == true)
            {
                //PLAY TIME
                uint sec = (load_time(xGlobal.path + file) / 60);
                uint min = (sec / 60) % 60;
                uint hour = (sec / 60) / 60;
                string stage = xGameMain.thisClass.csv_data[12, (int)load_nowStage(xGlobal.path + file)];
                Color col = Color.white;
                // 7, 4 and 10 are the values xSelect stores in request_hpMax; they give white,
                // reddish and blue text, and any other value gives white.
                switch(load_hpmax(xGlobal.path + file))
                {
                    case 7:
                        col = new Color(1f, 1f, 1f, 1);
                        break;

                    case 4:
                        col = new Color(1f, 0.6f, 0.6f, 1);
                        break;

                    case 10:
                        col = new Color(0f, 0.7f, 1f, 1);
                        break;

                    default:
                        col = Color.white;
                        break;
                }
                stack[i] = set_Content(stage, hour.ToString("00") + ":" + min.ToString("00") + ":" + (sec % 60).ToString("00"),col);
            }
            else
            {
                stack[i] = set_Content("noData", "", Color.white);
            }
            i++;
        }

        turn = 0;
        turn_wait = 0;

        scroll_pos = 1.0f;
        select = 0;
        draw_select(select);
    }

    // Update is called once per frame
    void Update()
    {
        bool up_on = false;
        bool down_on = false;
        bool sel_on = false;
        bool cancel_on = false;
        bool joy_up = false;
        bool joy_down = false;
        bool joy_sel = false;
        bool joy_cancel = false;
        float joy_down_up = 0;

        turn_wait--;
        if (turn_wait < 0) turn_wait = 0;

        if (turn_wait == 0)
        {
            // turn is post-incremented, so a case that leaves turn alone moves to the next case on
            // the next frame.
            switch (turn++)
            {
                //初期化
                case 0:
                    // Idle: read this frame's presses, then pin turn back at 0 until click_point
                    // sets it to 1.
                    sel_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);
                    cancel_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B2]);
                    up_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.UP]);
                    down_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.DOWN]);
                    joy_sel = Input.GetKeyDown(xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B1]);
                    joy_cancel = Input.GetKeyDown(xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B2]);
                    joy_down_up = Input.GetAxis("Vertical");
                    turn = 0;
                    break;

                case 1:
                    //なんかタイミングを見つけるまで動作スキップ
                    xGameMain.hold = false;
                    break;

                    //終了動作
                case 99:
                    turn = 99;
                    break;
            }
        }

        // The axis is sampled only while idle; tilts beyond ±0.2 count.
        if (joy_down_up > 0.2f) joy_up = true;
        if (joy_down_up < -0.2f) joy_down = true;

        // Selection is handled before movement, so it acts on the slot highlighted at the start of
        // the frame.
        if (sel_on || joy_sel) click_point(select);
        if (cancel_on || joy_cancel) click_cancel();


        // A stick tilt moves the cursor only on the frame it begins; held keys need a new press.
        if (up_on || (joy_up && !joy_up_cache))
        {
            select--;
            if (select < 0)
            {
                select = stack.Length - 1;
            }
            scroll_pos = exec_scroll(select);
            draw_select(select);
        }

        if (down_on || (joy_down && !joy_down_cache))
        {
            select++;
            if (select >= stack.Length)
            {
                select = 0;
            }
            scroll_pos = exec_scroll(select);
            draw_select(select);
        }

        joy_up_cache = joy_up;
        joy_down_cache = joy_down;
    }

    // プレハブの生成
    GameObject set_Content(string _name, string _time ,Color _col)
    {
        // Creates a row under Content (worldPositionStays false keeps the prefab's local layout),
        // writes the name and time texts in the given color, and tags its LoadStatus with its
        // index and this list.
        GameObject Cont;
        //プレハブからインスタンスを生成
        Cont = Instantiate(pre_sample);
        //アタッチ先のゲームオブジェクトを指定
        Cont.transform.SetParent(Content.transform, false);

        //渡された値を受け取る
        GameObject child = Cont.transform.Find("Panel/place").gameObject;
        TextMeshProUGUI t1 = child.GetComponent<TextMeshProUGUI>();
        t1.text = _name;

        GameObject child2 = Cont.transform.Find("Panel/time").gameObject;
        TextMeshProUGUI t2 = child2.GetComponent<TextMeshProUGUI>();
        t2.text = _time;

        t1.color = _col;
        t2.color = _col;


        //生成したオブジェクトにNoの値を登録
        Cont.GetComponent<LoadStatus>().number = child_number++;
        Cont.GetComponent<LoadStatus>().mother3 = this;

        // 生成したオブジェクトを返す
        return Cont;
    }


    //クリックイベント
    public void click_point(int _child)
    {
        Debug.Log(_child.ToString());
        // Ignored unless idle, so presses during the 90-frame wait do nothing.
        if (turn != 0) return;
        sound.PlayOneShot(wav1);
        xGameMain.save_filename = xGlobal.path + xGlobal.filename[_child];

        turn = 1;
        turn_wait = 90;
    }
    public void click_cancel()
    {
        // Clears the chosen path and hold at once, without checking or changing turn.
        xGameMain.save_filename = string.Empty;
        xGameMain.hold = false;
    }

    uint load_hpmax(string _filename)
    {
        // When open returns true, 0 is returned without reading; otherwise six values are skipped
        // and the seventh returned.
        if (xBinaryWriter.open(_filename)) return 0;

        for (int i = 0; i < 6; i++) xBinaryWriter.read();
        uint t1 = xBinaryWriter.read();
        xBinaryWriter.close();
        return t1;
    }

    uint load_nowStage(string _filename)
    {
        // Returns the second stored value.
        if (xBinaryWriter.open(_filename)) return 0;

        xBinaryWriter.read();
        uint t1 = xBinaryWriter.read();
        xBinaryWriter.close();
        return t1;
    }

    uint load_time(string _filename)
    {
        if (xBinaryWriter.open(_filename)) return 0;

        // Returns the eleventh value; each loader opens and closes the file itself, so Start opens
        // every existing file three times.
        for (int i = 0; i < 10; i++) xBinaryWriter.read();
        uint t1 = xBinaryWriter.read();
        xBinaryWriter.close();
        return t1;
    }
    void draw_select(int _sel)
    {
        // Shows the "Image" child only on the row at _sel, then applies scroll_pos.
        for (int i = 0; i < stack.Length; i++)
        {
            GameObject temp = stack[i].transform.Find("Image").gameObject;
            if (i == _sel)
            {
                temp.SetActive(true);
            }
            else
            {
                temp.SetActive(false);
            }
        }

        Vber.GetComponent<Scrollbar>().value = scroll_pos;
    }

    float exec_scroll(int _sel)
    {
        // Indexes below 5 keep 1.0; others round down to a multiple of 5 and scale by rows beyond
        // one page, e.g. 12 slots, select 7: 1 - 5/7 ≈ 0.286.
        if (_sel < vsc_lim) return 1.0f;
        Debug.Log(_sel / vsc_lim * vsc_lim);
        Debug.Log(1.0f - (float)((_sel / vsc_lim) * vsc_lim) / (float)(stack.Length - vsc_lim));
        return 1.0f - (float)((_sel / vsc_lim) * vsc_lim) / (float)(stack.Length - vsc_lim);
    }
}
