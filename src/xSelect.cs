/*
 * Difficulty menu with three buttons: keys or pad move a highlight that wraps around, and
 * confirming stores 10, 7 or 4 in xGameMain.request_hpMax and loads the Prologue scene. Input is
 * read every frame, with no wait state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class xSelect : MonoBehaviour
{
    GameObject txt1;
    GameObject txt2;
    GameObject txt3;
    int select;
    /// <summary>
    /// Previous frame's stick state, so a held stick moves the highlight once per tilt.
    /// </summary>
    bool joy_up_cache;
    bool joy_down_cache;

    // Start is called before the first frame update
    void Start()
    {
        txt1 = GameObject.Find("Button");
        txt2 = GameObject.Find("Button1");
        txt3 = GameObject.Find("Button2");

        select = 0;
        draw_txt(select);
    }

    // Update is called once per frame
    void Update()
    {
        bool up_on = false, down_on = false;

        // Keys give confirm and up/down; the pad gives only confirm, with movement from the
        // Vertical axis.
        bool submit_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);
        up_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.UP]);
        down_on = Input.GetKeyDown(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.DOWN]);

        bool sel_on = Input.GetKeyDown(xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B1]);

        bool joy_up = false, joy_down = false;
        float joy_down_up = Input.GetAxis("Vertical");
        // Tilts within ±0.2 are treated as centered.
        if (joy_down_up > 0.2f) joy_up = true;
        if (joy_down_up < -0.2f) joy_down = true;

        // Confirm is handled before movement, so it acts on the button highlighted at the start of
        // the frame.
        if (submit_on || sel_on)
        {
            switch (select)
            {
                case 0:
                    push_easy();
                    break;

                case 1:
                    push_normal();
                    break;

                case 2:
                    push_hard();
                    break;
            }
        }

        // Up from the first button wraps to the third; down from the third wraps to the first.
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
    public void push_easy()
    {
        // The three push methods differ only in this value: 10 here, 7 for normal, 4 for hard.
        xGameMain.request_hpMax = 10;
        SceneManager.LoadScene("Prologue");
    }

    public void push_normal()
    {
        xGameMain.request_hpMax = 7;
        SceneManager.LoadScene("Prologue");
    }

    public void push_hard()
    {
        xGameMain.request_hpMax = 4;
        SceneManager.LoadScene("Prologue");

    }

    void draw_txt(int _sel)
    {
        // Selected button white, the other two gray; any other value leaves colors unchanged.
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
