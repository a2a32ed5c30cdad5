/*
 * Drives two alpha fades each frame from static flags set by static methods: a white color passed
 * to xBG.color, and the "escape" caption text. A caption fade-in chains itself: once fully visible
 * it holds for 120 frames, then fades out. set_screenMaskAll applies a color to
 * Canvas/screenMaskAll at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class xTilemap_fio : MonoBehaviour
{
    GameObject escape;
    GameObject screenMaskAll;
    static bool wFade_in = false;
    static bool wFade_out = false;
    static float c;

    static bool eFade_in = false;
    static bool eFade_out = false;
    static float esc_c;
    static int telop_wait = 0;

    // Start is called before the first frame update
    void Start()
    {
        escape = GameObject.Find("telop/escape");

        Color col = new Color(0f, 0f, 0f, 0f);
        // The caption starts fully transparent until telop_fade_in is called.
        escape.GetComponent<TextMeshProUGUI>().color = col;

    }

    // Update is called once per frame
    void Update()
    {
        //画面明暗
        if (wFade_in == true)
        {
            // At 0.025 per frame a full fade takes about 40 frames; the last step may leave c
            // slightly past 1 or 0.
            c += 0.025f;
            if (c >= 1.0)
            {
                wFade_in = false;
            }
            xBG.color(0, new Color(1f, 1f, 1f, c));
        }

        if (wFade_out == true)
        {
            c -= 0.025f;
            if (c <= 0.0)
            {
                wFade_out = false;
            }
            xBG.color(0, new Color(1f, 1f, 1f, c));
        }


        //テロップ系
        --telop_wait;
        if (telop_wait < 0) telop_wait = 0;

        // While telop_wait counts down, both caption fades pause.
        if (telop_wait == 0)
        {
            if (eFade_in == true)
            {
                esc_c += 0.025f;
                if (esc_c >= 1.0)
                {
                    eFade_in = false;

                    // Resets esc_c to 1 and starts the fade-out, whose first step waits the 120
                    // frames.
                    telop_fade_out();
                    telop_wait = 120;
                }
                escape.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, esc_c);
            }

            if (eFade_out == true)
            {
                esc_c -= 0.025f;
                if (esc_c <= 0.0)
                {
                    eFade_out = false;
                }
                escape.GetComponent<TextMeshProUGUI>().color = new Color(1f, 1f, 1f, esc_c);
            }
        }

    }
    public void set_screenMaskAll(Color _col)
    {
        // Looked up by name on every call.
        screenMaskAll = GameObject.Find("Canvas/screenMaskAll");
        screenMaskAll.GetComponent<Image>().color = _col;
    }

    public static void fade_in()
    {
        c = 0.0f;
        wFade_in = true;
    }

    public static void fade_out()
    {
        c = 1.0f;
        wFade_out = true;
    }

    public static void telop_fade_in()
    {
        esc_c = 0.0f;
        eFade_in = true;
    }

    public static void telop_fade_out()
    {
        esc_c = 1.0f;
        eFade_out = true;
    }
}
