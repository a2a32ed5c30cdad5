/*
 * Fades the AudioSource volume by 0.025 per frame, driven through static methods that act on the
 * last instance whose Start ran.
 */
using UnityEngine;

public class xSound_fio : MonoBehaviour
{
    AudioSource sound;
    static float v;
    static bool fade;
    static xSound_fio thisObj;
    static bool isBusy;


    // Start is called before the first frame update
    void Start()
    {
        thisObj = this;
        sound = GetComponent<AudioSource>();
        fade = false;
        isBusy = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (fade == true)
        {
            // Fading out stops playback once volume would drop below 0 and resets it to 1.0;
            // fading in ends when it would pass 1.0.
            float t = sound.volume;
            t += v;

            //音量が範囲外になる場合
            if (t > 1.0f || t < 0.0f)
            {
                //フェードアウト完了
                if (t < 0.0f)
                {
                    sound.Stop();
                    sound.volume = 1.0f;
                }

                fade = false;
                isBusy = false;

                return;
            }
            else
            {
                sound.volume = t;

                //BGM実行中
                isBusy = true;
            }
        }
    }

    public static void fade_out()
    {
        v = -0.025f;
        fade = true;
    }

    public static void fade_in()
    {
        v = 0.025f;
        fade = true;
    }

    public static void set_volume(float _vol)
    {
        // Needs an instance to have run Start, since thisObj is only set there.
        thisObj.sound.volume = _vol;
    }
}
