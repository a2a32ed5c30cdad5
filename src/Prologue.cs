using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits 120 frames, then uses one more frame to reach the step that loads GameMain.
/// </summary>
public class Prologue : MonoBehaviour
{
	private int turn;
	private int turn_wait;

	// Start is called before the first frame update
	void Start()
    {
		turn = 0;
		turn_wait = 120;
	}

	// Update is called once per frame
	void Update()
    {
		turn_wait--;
		if (turn_wait < 0) turn_wait = 0;
		if (turn_wait == 0)
		{
			switch (turn++)
			{
				case 0:
					break;
				case 1:
					SceneManager.LoadScene("GameMain");
					break;
				case 99:
					turn = 99;
					break;
			}
		}
	}
}
