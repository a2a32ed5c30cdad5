/*
 * Draws up to three tile-map planes on the Canvas, each built from a chip sheet kept in one of
 * three shared texture slots. The static methods drop any plane or slot number at or above its
 * maximum and forward the call to the matching instance. The required order is: load_texture into
 * a slot, assign that slot with a chip size to a plane, then create the plane. After that, set,
 * boxFill and flash write chip numbers into both data and the Tilemap; move scrolls, anime swaps
 * visible chips for animation frames, and color tints the plane.
 */
using UnityEngine;

class xBG
{
	// -------------------------------------------------------------
	// ローカルのメンバー
	// -------------------------------------------------------------
	/// <summary>
	/// Map data is indexed [x, y] and keeps the last chip number written to each cell.
	/// </summary>
	uint[,] data;
	int width;               // 画面構造体のデータサイズを記憶する
	int height;              // 画面構造体のデータサイズを記憶する
	/// <summary>
	/// Scroll offset in pixels, set by adjust. anime also reads it to find the first visible chip.
	/// </summary>
	int adjustx;
	int adjusty;
	int view_width;
	int view_height;
	bool is_active;

	UnityEngine.Texture2D tex;       // ロードされているテクスチャー
	int tex_width;           // テクスチャーのサイス
	int tex_height;          // テクスチャーのサイス
	int chip_width;
	int chip_height;

	GameObject grid;
	GameObject tilemap;
	UnityEngine.Tilemaps.Tilemap map;
	UnityEngine.Tilemaps.Tile[] tiles;

	int anime_counter;
	int anime_topChip;
	int anime_len;
	int anime_wait;


	// -------------------------------------------------------------
	// 共用のメンバー
	// -------------------------------------------------------------
	const int bg_max = 3;
	const int tex_max = 3;

	static xBG[] bg;
	static UnityEngine.Texture2D[] texs;
	static int scr_width = 1280;
	static int scr_height = 720;


	// -------------------------------------------------------------
	// ローカルメソッド
	// -------------------------------------------------------------
	xBG()
	{
		is_active = false;
		// Shift applied to the animation counter. A value of 3 holds each animation frame for 8
		// calls.
		anime_wait = 3;
	}

	void destroy_gameobject()
	{
		GameObject.Destroy(grid);
		GameObject.Destroy(tilemap);
	}

	void create(int _width, int _height)
	{
		data = new uint[_width, _height];
		width = _width;
		height = _height;

		grid = new GameObject("Grid");
		grid.AddComponent<Grid>();
		grid.transform.parent = GameObject.Find("Canvas").transform;
		grid.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		grid.transform.localPosition = new Vector3(0 - scr_width / 2, scr_height/2, 0);
		grid.GetComponent<Grid>().cellSize = new Vector3(chip_width, chip_height, 0);


		tilemap = new GameObject("Tilemap");
		tilemap.AddComponent<UnityEngine.Tilemaps.Tilemap>();
		tilemap.AddComponent<UnityEngine.Tilemaps.TilemapRenderer>();
		tilemap.transform.parent = grid.transform;
		tilemap.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		tilemap.transform.localPosition = new Vector3(0, 0, 0);
		map = tilemap.GetComponent<UnityEngine.Tilemaps.Tilemap>();
		// With an anchor of (0, -1) and sprites pivoted at their bottom-left, each chip fills the
		// area just below its grid point. So cell (0,0) sits directly under the grid's top-left
		// corner.
		map.tileAnchor = new Vector3(0, -1, 0);
		map.size = new Vector3Int(512, 512, 0);

		// チップごとのタイルを作成する
		int tile_count = tex_width / chip_width * (tex_height / chip_height);
		tiles = new UnityEngine.Tilemaps.Tile[tile_count];
		for (int a = 0; a < tiles.Length; a++)
		{
			Sprite chip = Sprite.Create(
				tex,
				rect_ex(int_to_rect(a)),
				new Vector2(0.0f, 0.0f),
				1.0f
				);
			tiles[a] = new UnityEngine.Tilemaps.Tile();
			tiles[a].sprite = chip;
		}
		is_active = true;
	}

	void flash(uint _init_data)
	{
		// Does nothing until create has run. After that it rewrites every cell of data and the
		// Tilemap.
		if (is_active == false) return;

		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				data[x, y] = _init_data;
				map.SetTile(
				bgAxis_to_local(new Vector3Int(x, y, 0)),
				tiles[_init_data]);
			}
		}
	}

	void boxFill(int _posx1, int _posy1, int _posx2, int _posy2, uint _data)
	{
		int x1, x2, y1, y2;
		x1 = _posx1 < _posx2 ? _posx1 : _posx2;
		x2 = _posx1 < _posx2 ? _posx2 : _posx1;
		y1 = _posy1 < _posy2 ? _posy1 : _posy2;
		y2 = _posy1 < _posy2 ? _posy2 : _posy1;

		// Upper bounds are exclusive once the corners are sorted. For example, (5,4) to (2,3)
		// fills x 2 to 4 on row 3 only, and equal coordinates fill nothing.
		for (int a = x1; a < x2; a++)
		{
			for (int b = y1; b < y2; b++)
			{
				setChip(a, b, _data);
			}
		}
	}



	Rect rect_ex(Rect _src)
	{
		return new Rect(
			_src.x,
			tex_height - _src.height - _src.y,
			_src.width,
			_src.height
		);
	}


	Rect rect_ex2(Rect _src)
	{
		return new Rect(
			_src.x - (scr_width / 2),
			scr_height - _src.y - (scr_height / 2),
			_src.width,
			_src.height
		);
	}


	Rect int_to_rect(int _chr_no)
	{
		int chr_width = tex_width / chip_width;
		int chr_height = tex_height / chip_height;

		// Chips are numbered left to right, then top to bottom. With ten 40-pixel chips per row,
		// chip 23 is at x 120, y 80; on a 400-pixel-high sheet, rect_ex then flips y to 400 - 40 -
		// 80 = 280.
		return new Rect(
			_chr_no % chr_width * chip_width,
			_chr_no / chr_width * chip_height,
			chip_width,
			chip_height
		);
	}

	static Vector3Int bgAxis_to_local(Vector3Int _src)
	{
		// Map rows grow downward on screen, so the row number is negated into Tilemap cell space.
		return new Vector3Int(
			_src.x,
			0 - _src.y,
			_src.z
		);
	}


	// テクスチャのロード
	void texture_load(string _filename)
	{
	}

	// テクスチャのロード
	void texture_load(Texture2D _tex ,int _chip_width, int _chip_height)
	{
		tex = _tex;
		tex_width = _tex.width;
		tex_height = _tex.height;
		chip_width = _chip_width;
		chip_height = _chip_height;

		view_width = scr_width / chip_width;
		view_height = scr_height / chip_height;
	}

	// スクロールの設定
	void move(int _addx, int _addy)
	{
		Vector3 move = this.map.transform.localPosition;

		this.map.transform.localPosition = new Vector3(
			move.x + _addx,
			move.y + _addy,
			0.0f
		);
	}

	// スクロールの設定
	void adjust()
	{
		// A positive x scroll moves the map left and a positive y scroll moves it up, bringing
		// later columns and rows into view.
		this.map.transform.localPosition = new Vector3(
			0 - adjustx,
			adjusty,
			0.0f
		);
	}

	// スクロールの設定
	void adjust(int _posx, int _posy)
	{
		adjustx = _posx;
		adjusty = _posy;
		this.map.transform.localPosition = new Vector3(
			0 - adjustx,
			adjusty,
			0.0f
		);
	}

	// フィールドにデータを書き込む
	void setChip(int _posx, int _posy, uint _data)
	{
		// There is no range check here. The cell must lie inside data and the chip number inside
		// tiles, or an IndexOutOfRangeException is thrown.
		map.SetTile(
			bgAxis_to_local(new Vector3Int(_posx, _posy, 0)),
			tiles[_data]);
		data[_posx, _posy] = _data;
	}

	// フィールドのデータを取り出す
	uint statChip(int _posx, int _posy)
	{
		if (_posx < 0 || _posx >= width || _posy < 0 || _posy >= height)
		{
			return 0;
		}
		return this.data[_posx, _posy];
	}

	// アニメーション
	void anime(int _chiptop, int _chipbottom, int _len)
	{
		int sx, sy;
		// First visible chip column and row, taken from the scroll offset. The scan below is
		// inclusive at both ends so it also covers chips cut by the screen edge.
		sx = adjustx / chip_width;
		sy = adjusty / chip_height;

		for (int ex = sx; ex <= sx + view_width; ex++)
		{
			for (int ey = sy; ey <= sy + view_height; ey++)
			{
				if (ex < width && ey < height) {
					uint chip_no = data[ex, ey];

					// data keeps the base chip number, so the animation frame is drawn only on the
					// Tilemap. chip_no plus the offset must still be a valid tile index.
					if (chip_no >= _chiptop && chip_no <= _chipbottom)
					{
						map.SetTile(
						bgAxis_to_local(new Vector3Int(ex, ey, 0)),
						tiles[chip_no + (anime_counter >> anime_wait)]);
					}
				}
			}
		}
		anime_counter++;
		// With anime_wait 3 and a length of 4, the counter wraps at 32, giving offsets 0, 1, 2 and
		// 3 for eight calls each.
		anime_counter %= _len << anime_wait;
	}

	void setColor(Color _argb)
	{
		if (tilemap == null) return;
		tilemap.GetComponent<UnityEngine.Tilemaps.Tilemap>().color = _argb;
	}


	static int dummy_count = 0;
	// -------------------------------------------------------------
		// 問合せメソッド
	// -------------------------------------------------------------
	public static int Width(int _plane)
	{
		if (_plane >= bg_max) return 0;
		return bg[_plane].width;
	} 

	public static int Height(int _plane)
	{
		if (_plane >= bg_max) return 0;
		return bg[_plane].height;
	}

	static xBG()
	{
		bg = new xBG[bg_max];
		for (int a = 0; a < bg.Length; a++)
		{
			bg[a] = new xBG();
		}
		texs = new Texture2D[tex_max];

	}

	public static void init()
	{ 
	}

	public static void destroy(int _plane)
	{
		if (_plane >= bg_max) return;
		bg[_plane].destroy_gameobject();
	}

	// フィールドのデータを取り出す
	public static uint stat(int _plane, int _xpos, int _ypos)
	{
		if (_plane >= bg_max) return 0;
		return bg[_plane].statChip(_xpos, _ypos);
	}

	// フィールドにデータを書き込む
	public static void set(int _plane, int _xpos, int _ypos, uint _data)
	{
		if (_plane >= bg_max) return;
		bg[_plane].setChip(_xpos, _ypos, _data);
	}

	public static void boxFill(int _plane, int _xpos1, int _ypos1, int _xpos2, int _ypos2, uint _data)
	{
		if (_plane >= bg_max) return;
		bg[_plane].boxFill(_xpos1, _ypos1, _xpos2, _ypos2, _data);
	}

	// フィールドにデータを書き込む
	public static void flash(int _plane, uint _data)
	{
		if (_plane >= bg_max) return;
		bg[_plane].flash(_data);
	}

	// スクロール
	public static void move(int _plane, int _xpos, int _ypos)
	{
		if (_plane >= bg_max) return;
		bg[_plane].adjust(_xpos, _ypos);
	}

	// キャラクターセットの割り当て
	public static void assign(int _plane, int _chrset, int _chipWidth, int _chipHeight)
	{
		if (_plane >= bg_max || _chrset >= tex_max) return;

		bg[_plane].texture_load(texs[_chrset], _chipWidth, _chipHeight);
	}

	// アニメーション設定
	public static void anime(int _plane)
	{
		// Animates chips 0 through 64 inclusive, because anime2 adds _chips to the top, over four
		// frames.
		anime2(_plane, 0, 64, 4);
	}

	// アニメーション設定2
	public static void anime2(int _plane, int _top_table, int _chips, int _len)
	{
		if (_plane >= bg_max) return;

		bg[_plane].anime(_top_table, _top_table + _chips, _len);
	}

	public static void anime_speed(int _plane, int _speed)
	{
		if (_plane >= bg_max) return;

		bg[_plane].anime_wait = _speed;
	}

	// テクスチャのロード
	public static void load_texture(string _filename, int _chrset)
	{
		if (_chrset >= tex_max) return;
		texs[_chrset] = Resources.Load<Texture2D>(_filename);
	}

	public static void load_texture(Texture2D _tex, int _chrset)
	{
		if (_chrset >= tex_max) return;
		texs[_chrset] = _tex;
	}

	public static void create(int _plane, int _width, int _height)
	{
		if (_plane >= bg_max) return;

		bg[_plane].create(_width, _height);
	}

	public static void color(int _plane, Color _argb)
	{
		if (_plane >= bg_max) return;

		bg[_plane].setColor(_argb);
	}

	/*
	 * テストコード
	 */
	public static void test_start(Texture2D _tex)
	{
		bg[0].texture_load(_tex, 40, 40);
		bg[0].create(512, 512);
		xMapBG_bridge.copy(0, 0);
	}

	public static void test_update()
	{
		// Both increments run before the call, left to right. Starting from 0, this calls
		// adjust(4, 8) and leaves dummy_count at 8.
		bg[0].adjust(dummy_count += 4, dummy_count += 4);
	}
	


}
