/*
 * Sets 1280×720 at 60 Hz on start and switches between fullscreen and windowed mode each time F4
 * goes down.
 */
using UnityEngine;

public class xDisplay_init : MonoBehaviour {

  /// <summary>
  /// Static, so the chosen mode carries over to later instances of this component.
  /// </summary>
  private static bool isWindow = false;
  private bool key_f4_cache = false;


	void Start()
	{
		Screen.SetResolution( 1280, 720, !isWindow, 60 );
	}

	void Update() 
	{
	  bool _key_f4 = Input.GetKey( KeyCode.F4 );
	  // Toggles only on the frame the key goes from up to down, so holding F4 switches once.
	  if( _key_f4 == true && key_f4_cache == false )	// ボタンを押したら
	  {
	    isWindow = isWindow ? false : true;
	    Screen.SetResolution( 1280, 720, !isWindow, 60 );	// ウィンドウモードとフルスクリーンを切り替える
	  }
	  key_f4_cache = _key_f4;
	}
}
