using UnityEngine;

public class frameRate : MonoBehaviour
{

	// Start is called before the first frame update
	void Start()
    {
		// vSync must be off, or targetFrameRate is ignored.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}

	// Update is called once per frame
	void Update()
    {
		// Rotates at 20 degrees per second, whatever the frame rate.
		float s = 20.0f * Time.deltaTime;
		transform.Rotate(0, s, 0);
		int frame_cnt = Time.frameCount % Application.targetFrameRate;

	}
}
