/*
 * Title menu with New Game, Load Game and Key Config entries. Update reads input only while turn
 * is 0; confirming moves turn to 1, 3 or 5, whose case darkens the screen and waits 60 frames,
 * then the next case loads Select, GameMain or KeyConfig. Start resets xGlobal.play_time, begins
 * revealing the screen from black and calls xKeyConfig.extend.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class xTitle : MonoBehaviour
{
    GameObject screenMask;
    GameObject panel;
    GameObject txt1;
    GameObject txt2;
    GameObject txt3;
    /// <summary>
    /// Named by the alpha change: wFade_in raises the black mask's alpha, wFade_out lowers it.
    /// </summary>
    bool wFade_in = false;
    bool wFade_out = false;
    float c;
    int turn;
    int turn_wait;
    /// <summary>
    /// sc bounces between 0.5 and 0.75, moving by scf each frame.
    /// </summary>
    float sc;
    float scf;
    int select;
    bool joy_up_cache;
    bool joy_down_cache;

    // Start is called before the first frame update
    void Start()
    {
        screenMask = GameObject.Find("screenMask");
        panel = GameObject.Find("GameObject/Panel");
        txt1 = GameObject.Find("NewGame");
        txt2 = GameObject.Find("LoadGame");
        txt3 = GameObject.Find("KeyConfig");

        xGlobal.play_time = 0;

        wFade_in = false;
        wFade_out = false;
        fade_in();

        sc = 0.5f;
        scf = 0.02f;

        turn = 0;
        turn_wait = 0;

        select = 0;
        draw_txt(select);

        xKeyConfig.extend();
    }

    // Update is called once per frame
    void Update()
    {
        bool submit_on = false;
        bool up_on = false, down_on = false;
        bool sel_on = false;
        bool joy_up = false, joy_down = false;
        float joy_down_up = 0;

        // Decremented and clamped at 0 every frame; the switch runs only at 0.
        turn_wait--;
        if (turn_wait < 0) turn_wait = 0;

        if (turn_wait == 0)
        {
            // Post-increment advances a case that leaves turn alone; e.g. after case 1, turn is 2
            // and runs when the 60-frame wait ends.
            switch (turn++)
            {
                //初期化
                case 0:
                    // Idle: sample this frame's input and pin turn back at 0.
                    submit_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);
                    up_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.UP]);
                    down_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.DOWN]);

                    sel_on = Input.GetKeyDown(xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B1]);

                    joy_down_up = Input.GetAxis("Vertical");
                    turn = 0;
                    break;

                case 1:
                    // The 20-frame darkening finishes well inside the 60-frame wait before case 2
                    // loads the scene.
                    fade_out();
                    turn_wait = 60;
                    break;

                case 2:
                    SceneManager.LoadScene("Select");
                    break;

                case 3:
                    fade_out();
                    turn_wait = 60;
                    break;

                case 4:
                    SceneManager.LoadScene("GameMain");
                    break;

                case 5:
                    fade_out();
                    turn_wait = 60;
                    break;

                case 6:
                    SceneManager.LoadScene("KeyConfig");
                    break;

                    //終了動作
                case 99:
                    // Reassigned because the switch increments turn, keeping it at 99.
                    turn = 99;
                    break;
            }
        }

        if (wFade_in == true)
        {
            c += 0.05f;
            if (c >= 1.0)
            {
                wFade_in = false;
            }
            screenMask.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, c);
        }

        if (wFade_out == true)
        {
            c -= 0.05f;
            if (c <= 0.0)
            {
                wFade_out = false;
            }
            screenMask.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, c);
        }

        // E.g. 0.74 + 0.02 = 0.76 is clamped to 0.75 and scf flips to -0.02, so sc heads back
        // toward 0.5.
        sc += scf;
        if (sc > 0.75f)
        {
            sc = 0.75f;
            scf *= -1;
        }
        if (sc < 0.5f)
        {
            sc = 0.5f;
            scf *= -1;
        }

        if (joy_down_up > 0.2f) joy_up = true;
        if (joy_down_up < -0.2f) joy_down = true;

        // Confirm is handled before movement in the same frame.
        if (submit_on || sel_on)
        {
            switch (select)
            {
                case 0:
                    push_NewGameBtn();
                    break;

                case 1:
                    push_LoadGameBtn();
                    break;

                case 2:
                    push_KeyConfigBtn();
                    break;
            }
        }

        // Wraps between the first and third entries in both directions.
        if (up_on || (joy_up && !joy_up_cache))
        {
            select--;
            if (select < 0)
            {
                select = 2;
            }
            draw_txt(select);
        }

        if (down_on || (joy_down && !joy_down_cache))
        {
            select++;
            if (select > 2)
            {
                select = 0;
            }
            draw_txt(select);
        }

        joy_up_cache = joy_up;
        joy_down_cache = joy_down;

    }

    void fade_out()
    {
        // Mask starts transparent and rises, covering the screen in black.
        c = 0.0f;
        wFade_in = true;
    }

    void fade_in()
    {
        // Mask starts opaque black and falls, revealing the scene.
        c = 1.0f;
        wFade_out = true;
    }

    public void push_NewGameBtn()
    {
        // Acts only while idle, so presses during the fade-and-wait are ignored.
        if (turn != 0) return;

        // New Game clears isLoad_start; Load Game and Key Config set it.
        xGameMain.isLoad_start = false;
        turn = 1;
    }
    public void push_LoadGameBtn()
    {
        if (turn != 0) return;

        xGameMain.isLoad_start = true;
        turn = 3;
    }
    public void push_KeyConfigBtn()
    {
        if (turn != 0) return;

        xGameMain.isLoad_start = true;
        turn = 5;
    }

    void draw_txt(int _sel)
    {
        // Selected entry white, the others gray.
        switch (_sel)
        {
            case 0:
                txt1.GetComponent<Image>().color = Color.white;
                txt2.GetComponent<Image>().color = Color.gray;
                txt3.GetComponent<Image>().color = Color.gray;
                break;

            case 1:
                txt1.GetComponent<Image>().color = Color.gray;
                txt2.GetComponent<Image>().color = Color.white;
                txt3.GetComponent<Image>().color = Color.gray;
                break;

            case 2:
                txt1.GetComponent<Image>().color = Color.gray;
                txt2.GetComponent<Image>().color = Color.gray;
                txt3.GetComponent<Image>().color = Color.white;
                break;
        }
    }
}
