/*
 * Plays the ending as a frame-counted script: Start finds the scene objects by name and hides the
 * text objects, then each Update runs one numbered step whenever its frame wait has run out. The
 * steps drive a Spine skeleton's animations, play two one-shot clips and a music clip, show text,
 * wait for button B1 to be pressed and released, and finally load the Title scene. All fades share
 * one target, level and gray value, which the fade helpers set and the end of Update moves by
 * 0.025 per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Spine;
using Spine.Unity;

public class Ending : MonoBehaviour
{
	public AudioClip wav1;
	public AudioClip wav2;
	public AudioClip mus1;
	private AudioSource sound;


	private int turn;
	/// <summary>
	/// Frames left before the next step runs. A step that leaves it at zero lets the following step
	/// run on the very next frame. Because Update post-increments turn, a case that writes turn
	/// back to its own number repeats next frame.
	/// </summary>
	private int turn_wait;

	// Start is called before the first frame update
	void Start()
    {
		anim = GameObject.Find("anim");
		mask = GameObject.Find("mask");
		mask2 = GameObject.Find("mask2");
		mask3 = GameObject.Find("mask3");

		txt1 = GameObject.Find("txt1");
		txt2 = GameObject.Find("txt2");
		txt3 = GameObject.Find("txt3");
		txt4 = GameObject.Find("txt4");
		txt5 = GameObject.Find("txt5");

		sound = GetComponent<AudioSource>();

		txt1.SetActive(false);
		txt2.SetActive(false);
		txt3.SetActive(false);
		txt4.SetActive(false);
		txt5.SetActive(false);

		fade_taget = mask;

		turn = 0;
		turn_wait = 0;
	}

	// Update is called once per frame
	void Update()
    {
		bool work;
		// The decrement is clamped at zero, so a wait of 300 set in one frame lets the next step
		// run 300 Updates later.
		turn_wait--;
		if (turn_wait < 0) turn_wait = 0;
		if (turn_wait == 0) {
			switch (turn++)
			{
			case 0:
				anim.SetActive(false);
				mask.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
				mask2.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				mask3.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				turn_wait = 300;
				sound.PlayOneShot(wav1);
				break;
			case 1:
				fade_in(mask);
				turn_wait = 60;
				break;
			case 2:
				break;
			case 3:
				anim.SetActive(true);
				anim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "scroll", false);
				anim.GetComponent<SkeletonAnimation>().state.TimeScale = 1.0f;
				break;
			case 4:
				mask.GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
				// fade_out restarts the level at 1 with white, so mask shows white at alpha 0.975
				// in this same frame and clears over about 40 frames.
				fade_out(mask);
				turn_wait = 150;
				break;
			case 5:
				anim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "clumble", false);
				anim.GetComponent<SkeletonAnimation>().state.TimeScale = 0.6f;
				turn_wait = 510;
				sound.PlayOneShot(wav2);
				break;
			case 6:
				sound.clip = mus1;
				sound.Play();
				txt2.SetActive(true);
				txt3.SetActive(true);
				txt4.SetActive(true);
				turn_wait = 720;
				break;
			case 7:
				bFade_in(mask);
				turn_wait = 180;
				break;
			case 8:
				bFade_in(mask2);
				turn_wait = 60;
				break;
			case 9:
				time_write();
				txt5.SetActive(true);
				turn_wait = 180;
				break;
			case 10:
				// CANCEL以外のキーが触られるまで永遠に待ち続ける
				work = Input.GetKey(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);
				work = work || Input.GetKeyDown(xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B1]);
				if (work) break;
				turn = 10;
				break;
			case 11:
				// Mirror of step 10: holds until B1 is released, so a full press and release is
				// needed to leave.
				work = Input.GetKey(xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);
				work = work || Input.GetKeyDown(xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B1]);
				if (work == false) break;
				turn = 11;
				break;
			case 12:
				xSound_fio.fade_out();
				bFade_in(mask3);
				turn_wait = 60;
				break;
			case 13:
				SceneManager.LoadScene("Title");
				break;
			case 99:
				turn = 99;
				break;
			}
		}

		// There is only one level c and one target, so starting a new fade takes over any fade
		// still running. Each flag clears once c crosses its bound.
		if (wFade_in)
		{
			c += 0.025f;
			if (c >= 1.0f) wFade_in = false;
			fade_taget.GetComponent<Image>().color = new Color(cs, cs, cs, c);
		}
		if (wFade_out)
		{
			c -= 0.025f;
			if (c <= 0.0f) wFade_out = false;
			fade_taget.GetComponent<Image>().color = new Color(cs, cs, cs, c);
		}

	}

	private GameObject anim;
	private GameObject mask;
	private GameObject mask2;
	private GameObject mask3;
	private GameObject txt1;
	private GameObject txt2;
	private GameObject txt3;
	private GameObject txt4;
	private GameObject txt5;

	private GameObject fade_taget;
	private bool wFade_in = false;
	private bool wFade_out = false;
	private float c;
	private float cs;

	private void fade_in(GameObject _taget)
	{
		c = 0.000f;
		cs = 1.0f;
		wFade_in = true;
		fade_taget = _taget;
	}

	private void fade_out(GameObject _taget)
	{
		c = 1.000f;
		cs = 1.0f;
		wFade_out = true;
		fade_taget = _taget;
	}

	private void bFade_in(GameObject _taget)
	{
		c = 0.000f;
		cs = 0.0f;
		wFade_in = true;
		fade_taget = _taget;
	}

	private void bFade_out(GameObject _taget)
	{
		c = 1.000f;
		cs = 0.0f;
		wFade_out = true;
		fade_taget = _taget;
	}

	private void time_write()
	{
		// play_time is divided by 60 before it is split. For example, 223200 gives 3720, so s = 0,
		// f = 2 and h = 1, and the text reads 01:02:00.
		uint time = xGlobal.play_time;
		time /= 60;
		uint s, f, h;
		s = time % 60; time /= 60;
		f = time % 60; time /= 60;
		h = time;

		txt5.GetComponent<TextMeshProUGUI>().text = ""
			+ "Play time is " + h.ToString("00") + ":" + f.ToString("00") + ":" + s.ToString("00");
	}

}
