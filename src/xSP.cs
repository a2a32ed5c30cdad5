/*
 * Manages up to 1024 numbered sprites drawn under the Canvas, most of them cut from one shared
 * texture sheet. load_sprite fills a slot and builds its SpriteRenderer; the static methods then
 * move, rotate, zoom, reorder or hide that sprite by slot number. set_anime gives a slot a script
 * of two-character tokens. Each animation call counts down a speed, and when it reaches zero it
 * reads tokens until it meets a hex pair, whose value picks the chip shown next.
 */
using UnityEngine;

class xSP
{
	// -------------------------------------------------------------
	// ローカルのメンバー
	// -------------------------------------------------------------
	string script = string.Empty;
	int ani_index;
	int width;
	int height;
	int ani_counter;
	int ani_speed;
	const int pat_max = 16;
	/// <summary>
	/// Read positions recorded by anime_index_mark for the marks #0 to #f; jump_anime moves the
	/// read position to one of them. Entries with no mark stay 0, the start of the script.
	/// </summary>
	int[] pat_index;
	int cache_index;

	GameObject obj;
	SpriteRenderer spr;
	int posx;
	int posy;
	const int scr_width = 1136;
	const int scr_height = 640;

	// -------------------------------------------------------------
	// 共用のメンバー
	// -------------------------------------------------------------
	const int sprite_max = 1024;
	static xSP[] sp;
	static UnityEngine.Texture2D tex;


	// -------------------------------------------------------------
	// ローカルメソッド
	// -------------------------------------------------------------
	// 初期値セット
	void set_anime(int _width, int _height, int _speed, string _script)
	{
		width = _width;
		height = _height;
		script = _script;
		ani_speed = _speed;
		ani_index = 0;
		ani_counter = 0;
		pat_index = new int[pat_max];
		anime_index_mark();
	}


	void jump_anime(int _index_no)
	{
		if (pat_index == null) return;
		ani_index = pat_index[_index_no];
	}

	// インデックスマーク検索
	void anime_index_mark()
	{
		string search_data = "0123456789abcdef";
		int work;
		int index = 0;

		// 動いてないスクリプト×はじく
		if (script == string.Empty) return;

		// スクリプトを全部調べる
		do
		{
			// The script is read in pairs, so its length must be even. A mark such as #3 stores
			// the position just after that pair in pat_index[3].
			string spt1 = script.Substring(index++, 1);
			string spt2 = script.Substring(index++, 1);
			work = search_data.IndexOf(spt2);

			// インデックスマーク検索
			if (spt1 == "#")
			{
				if (work >= 0)
				{
					pat_index[work] = index;
				}
			}
		}
		// 正式なスクリプトがなくなったらループを抜ける
		while (index < script.Length );
	}

	// アニメ更新
	void animation(UnityEngine.Texture2D _tex)
	{
		// 検索用テキスト
		string search_data = "0123456789abcdef";

		// 動いてないスクリプト×はじく
		if (script == string.Empty) return;

		// アイテムスクリプトを動かす必要があれば動かす
		char mode = '\0';
		 
		// The step advances only when the counter reaches zero. set_anime starts it at 0, so the
		// first call shows a chip at once.
		ani_counter--;
		if (ani_counter < 0) ani_counter = 0;
		if (ani_counter != 0) return;

		ani_counter = ani_speed;
		// Position of the pair just before where this step starts reading. A // token sends the
		// read position back there.
		int endmark = ani_index - 2;
		int val1;
		int val2;

		do
		{
			// アニメーション情報を２文字で現在位置取得
			if (ani_index >= script.Length)
			{
				ani_index = 0;
			}
			string spt1 = script.Substring(ani_index++, 1);
			string spt2 = script.Substring(ani_index++, 1);
			val1 = search_data.IndexOf(spt1);
			val2 = search_data.IndexOf(spt2);

			// 数値解釈のモードである場合
			switch (mode)
			{
				case 'r':
					mode = '\0';
					// 数値が正当な場合
					if (val1 >= 0 && val2 >= 0)
					{
						// The pair after /r is a rotation in 256ths of a turn. For example, /r40
						// gives 64, and 64 / 256 * 360 = 90 degrees.
						rote((val1 * ( pat_max ) + val2)/256.0f*360);
					}
					// Setting val1 to -1 keeps the loop going, so a parameter pair is never shown
					// as a chip.
					val1 = -1;
					break;
				case 's':
					mode = '\0';
					if (val1 >= 0 && val2 >= 0)
					{
						ani_speed = val1 * (pat_max) + val2;
						ani_counter = ani_speed;
					}
					val1 = -1;
					break;
			}
			
			if (spt1 == "/")
			{
				switch (spt2)
				{
					case "/":
						ani_index = endmark;        // 先頭に戻る
						break;
					case "[":
						cache_index = ani_index;    // ポイント記憶
						break;
					case "]":
						ani_index = cache_index;    // ポイントに戻る
						break;
					case "s":
						mode = 's';                 // 設定(s)モード解釈開始
						break;
					case "r":
						mode = 'r';                 // 回転(r)モード解釈開始
						break;
				}
			}
		}
		while (val1 < 0 || val2 < 0);

		// The chip number is the hex pair read as a base-16 number, so 1a is 26. A script needs at
		// least one plain hex pair, since the loop only ends on one.
		this.attach(_tex, rect_ex(div_tile((val1 * (pat_max) + val2), width, height)));

	} // animation

	// -------------------------------------------------------------
	// 共用のメソッド
	// -------------------------------------------------------------
	xSP()
	{
	}


	// 作成
	void create(UnityEngine.Texture2D _tex, int _posx, int _posy)
	{
		create(
		_tex,
		new Rect(0, 0, _tex.width, _tex.height),
		_posx,
		_posy
		);
	}

	// 作成
	void create(UnityEngine.Texture2D _tex, Rect _rect, int _posx, int _posy)
	{
		obj = new GameObject("Sprite");
		obj.AddComponent<SpriteRenderer>();
		obj.transform.parent = GameObject.Find("Canvas").transform;
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// Positions are measured from the top-left of a 1136 by 640 area with y pointing down. So
		// (0,0) becomes (-568, 320), with z at -10 unless priw changes it.
		obj.transform.localPosition = new Vector3(_posx - scr_width/2, scr_height/2-_posy, -10);

		spr = obj.GetComponent<SpriteRenderer>();


		spr.sprite = Sprite.Create(
			_tex,
			_rect,
			new Vector2(0.5f, 0.5f),        // 真ん中
			1
			);

		posx = _posx;
		posy = _posy;

	}

	// 位置の決定
	void move(int _posx, int _posy)
	{
		obj.transform.localPosition = new Vector3(_posx - scr_width/2, scr_height/2-_posy, -10);

		posx = _posx;
		posy = _posy;
	}

	// 拡大
	void zoom(float _zoomx, float _zoomy)
	{
		obj.transform.localScale = new Vector3(_zoomx, _zoomy, 1);
	}

	// 回転
	void rote(float _angle)
	{
		obj.transform.localRotation = Quaternion.Euler(0, 0, _angle);
	}


	// 破壊
	void destroy()
	{
		GameObject.Destroy(obj);
	}
	
	// 矩形を元にスプライトを変更する
	void attach(Texture2D _tex, Rect _rect)
	{
		if (spr == null) return;

		Sprite tmp;
		tmp = spr.sprite;

		spr.sprite = Sprite.Create(
			_tex,
			_rect,
			new Vector2(0.5f, 0.5f),
			1.0f
			);

		// The replaced sprite is destroyed after the new one is set; the texture itself stays
		// loaded.
		GameObject.Destroy(tmp);        // なければエラーがでた
	}


	// -------------------------------------------------------------
	// 外部メソッド
	// -------------------------------------------------------------
	static xSP()
	{
		sp = new xSP[sprite_max];
	}

	public static void destroy(int _sp_no)
	{
		// These slot methods do not check for an empty slot, so load_sprite must have filled it
		// first.
		sp[_sp_no].destroy();
	}

	public static void visible(int _sp_no, bool _vis)
	{
		sp[_sp_no].obj.SetActive(_vis);
	}

	// 座標を動かす
	public static void move(int _sp_no, int _posx, int _posy)
	{
		sp[_sp_no].move(_posx, _posy);
	}

	public static void rote(int _sp_no, float _angle)
	{
		sp[_sp_no].rote(_angle);
	}

	public static void zoom(int _sp_no, float _zoomx, float _zoomy)
	{
		sp[_sp_no].zoom(_zoomx, _zoomy);
	}

	// 作成
	public static void load_sprite(Texture2D _sp, int _sp_no, int _posx, int _posy)
	{
		sp[_sp_no] = new xSP();
		sp[_sp_no].create(_sp, _posx, _posy);
	}

	public static void load_sprite(Rect _rect, int _sp_no, int _posx, int _posy)
	{
		sp[_sp_no] = new xSP();
		sp[_sp_no].create(tex, rect_ex(_rect), _posx, _posy);
	}


	// テクスチャのロード(文字で指定)
	public static void load_texture(string _filename)
	{
		tex = Resources.Load<Texture2D>(_filename);
	}

	// テクスチャのロード
	public static void load_texture(Texture2D _tex)
	{
		tex = _tex;
	}

	// チップを番号から矩形で返す
	public static Rect div_tile(int _tile_no, int _div_width, int _div_height)
	{
		// Tiles run left to right, then top to bottom. On a 128 by 128 sheet with 32 by 32 tiles,
		// tile 5 is at x 32, y 32, which rect_ex flips to 128 - 32 - 32 = 64.
		int width = tex.width / _div_width;

		return new Rect(
			_tile_no % width * _div_width,
			_tile_no / width * _div_height,
			_div_width,
			_div_height
		);
	}


	// 座標の形式を修正(Unity<=>外部)
	static Rect rect_ex(Rect _src)
	{
		return new Rect(
			_src.x,
			tex.height - _src.y - _src.height,
			_src.width,
			_src.height
		);
	}

	// 矩形を元にスプライトを変更する
	public static void attach(int _sp_no, Rect _rect)
	{
		// Returns silently when the slot is empty or no sheet is loaded. set_anime, jump_anime,
		// animation and priw check the same two conditions.
		if (sp[_sp_no] == null) return;
		if (tex == null) return;

		sp[_sp_no].attach(tex, rect_ex(_rect));
	}

	public static void set_anime(int _sp_no, int _width, int _height, int _speed, string _script)
	{
		if (sp[_sp_no] == null) return;
		if (tex == null) return;
		sp[_sp_no].set_anime(_width, _height, _speed, _script);
	}


	public static void jump_anime(int _sp_no, int _index_no)
	{
		if (sp[_sp_no] == null) return;
		if (tex == null) return;
		sp[_sp_no].jump_anime(_index_no);
	}


	public static void animation(int _sp_no)
	{
		if (sp[_sp_no] == null) return;
		if (tex == null) return;
		sp[_sp_no].animation(tex);
	}

	public static void priw(int _sp_no, float _z)
	{
		if (sp[_sp_no] == null) return;
		if (tex == null) return;
		sp[_sp_no].obj.transform.localPosition = new Vector3(
			sp[_sp_no].obj.transform.localPosition.x,
			sp[_sp_no].obj.transform.localPosition.y,
			_z
		);
	}


}
