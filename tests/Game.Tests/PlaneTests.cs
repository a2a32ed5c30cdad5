/*
 * Checks the tile planes (xBG), sprites (xSP), the sound and tilemap faders and the player lookup
 * by running a scene through xHost and reading back the Unity objects. The tile helper turns a
 * sprite's rect back into a tile index, so chip() gives what a tilemap cell shows while xBG.stat
 * gives the stored data. Animation changes only what is shown, so the tests check both. The sprite
 * tests share sprite_sheet and play, which cut a 64x32 sheet into 16x16 tiles and record the tile
 * shown after each call.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using Xunit;

public class PlaneTests : xTestBase
{
    // an empty scene with a Canvas
    static void canvas()
    {
        xHost.start("KeyConfig");
        xHost.run(1);
    }

    // the tile a sprite shows, counted as the scripts count them from the texture's top left
    static int tile(Sprite _sprite)
    {
        Rect r = _sprite.rect;
        // The column is r.x / r.width, and the row is counted down from the top edge and
        // multiplied by the tiles per line. On the 64x32 sheet, rect (16, 0, 16, 16) gives 1 + (32
        // - 16 - 0) / 16 * (64 / 16) = 1 + 1 * 4 = 5.
        return (int)(r.x / r.width + (_sprite.texture.height - r.height - r.y) / r.height * (_sprite.texture.width / r.width));
    }

    static Tilemap tilemap() { return GameObject.Find("Tilemap").GetComponent<Tilemap>(); }
    /// <summary>
    /// Tilemap rows grow upward, so row _y of the plane is read from cell y = -_y.
    /// </summary>
    static int chip(int _x, int _y) { return tile(tilemap().GetTile(new Vector3Int(_x, -_y, 0)).sprite); }

    [Fact]
    public void bg_plane_flashes_sets_fills_moves_animates_and_colours()
    {
        canvas();
        xBG.load_texture(new Texture2D(80, 80), 0);
        xBG.assign(0, 0, 40, 40);
        xBG.create(0, 4, 3);
        // Plane 0 is 4 cells wide and 3 high, and plane 3 was never created, so it reports width
        // 0.
        Assert.Equal(3, xBG.Height(0));
        Assert.Equal(0, xBG.Width(3));
        xBG.flash(0, 1);
        Assert.Equal(1u, xBG.stat(0, 3, 2));
        Assert.Equal(1, chip(3, 2));
        // Reads outside the plane, at x = 4 or y = -1, give 0, but the write at x = 4 below
        // throws.
        Assert.Equal(0u, xBG.stat(0, 4, 0));
        Assert.Equal(0u, xBG.stat(0, 0, -1));
        Assert.Throws<System.IndexOutOfRangeException>(() => xBG.set(0, 4, 0, 2));

        // corners in any order, the far ones left out
        xBG.boxFill(0, 3, 2, 1, 0, 2);
        // The box spans x 1 to 2 and y 0 to 1, so (3, 1) and (1, 2) keep the flashed 1.
        Assert.Equal(2u, xBG.stat(0, 1, 0));
        Assert.Equal(2u, xBG.stat(0, 2, 1));
        Assert.Equal(1u, xBG.stat(0, 3, 1));
        Assert.Equal(1u, xBG.stat(0, 1, 2));
        Assert.Equal(2, chip(2, 1));

        xBG.move(0, 8, 4);
        // x is negated and y kept, so the offset (8, 4) puts the tilemap at (-8, 4).
        Assert.Equal(new Vector3(-8, 4, 0), tilemap().transform.localPosition);
        xBG.color(0, new Color(1, 1, 1, 0.5f));
        Assert.Equal(0.5f, tilemap().color.a);

        // chips 1 and 2 show the next tile every other call, the data stays
        xBG.anime_speed(0, 0);
        xBG.anime2(0, 1, 1, 2);
        xBG.anime2(0, 1, 1, 2);
        Assert.Equal(2, chip(3, 1));
        Assert.Equal(3, chip(2, 1));
        Assert.Equal(1u, xBG.stat(0, 3, 1));
        xBG.anime2(0, 1, 1, 2);
        Assert.Equal(1, chip(3, 1));
    }

    [Fact]
    public void test_start_bridges_chip_map_scene_0_into_plane_0()
    {
        canvas();
        File.WriteAllBytes(dir + "m.fmf", FileTests.fmf(2, 2, 1, 8, 1, 2, 3, 0));
        xChipMap.scene(0).from_file(dir + "m.fmf");
        xBG.test_start(new Texture2D(160, 40));
        // Plane 0 comes out 512 wide, and cells (1, 0) and (0, 1) take the map values 2 and 3.
        Assert.Equal(512, xBG.Width(0));
        Assert.Equal(2u, xBG.stat(0, 1, 0));
        Assert.Equal(3u, xBG.stat(0, 0, 1));
        Assert.Equal(3, chip(0, 1));
    }

    static Sprite sprite() { return GameObject.Find("Sprite").GetComponent<SpriteRenderer>().sprite; }

    // a 64x32 sheet, by name: a PNG's header under Resources/ beside the build
    static void sprite_sheet()
    {
        canvas();
        Directory.CreateDirectory(System.AppContext.BaseDirectory + "Resources");
        File.WriteAllBytes(System.AppContext.BaseDirectory + "Resources/sheet.png",
            new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 });
        xSP.load_texture("sheet");
        xSP.load_sprite(xSP.div_tile(0, 16, 16), 0, 100, 50);
    }

    [Fact]
    public void sprite_tiles_count_from_the_top_left_and_attach_changes_the_picture()
    {
        sprite_sheet();
        // Tile 5 on a sheet four tiles wide is column 1, row 1, and div_tile still counts its y
        // from the top. attach turns it into the texture rect (16, 0), counted from the bottom: 32
        // - 16 - 16 = 0.
        Assert.Equal(new Rect(16, 16, 16, 16), xSP.div_tile(5, 16, 16));
        // Position (100, 50) lands at (-468, 270, -10): x is shifted by 568 and y is flipped about
        // 320.
        Assert.Equal(new Vector3(100 - 568, 320 - 50, -10), GameObject.Find("Sprite").transform.localPosition);
        xSP.attach(0, xSP.div_tile(5, 16, 16));
        Assert.Equal(new Rect(16, 0, 16, 16), sprite().rect);
        Assert.Equal(5, tile(sprite()));
        // no script yet: nothing to animate
        xSP.animation(0);
        Assert.Equal(5, tile(sprite()));
    }

    static string play(string _script, int _calls)
    {
        sprite_sheet();
        xSP.set_anime(0, 16, 16, 1, _script);
        string shown = "";
        for (int i = 0; i < _calls; i++)
        {
            xSP.animation(0);
            shown += tile(sprite());
        }
        return shown;
    }

    /// <summary>
    /// Traced outputs: the first script loops its two tiles. The second plays 0 and 1 once, then
    /// repeats 2 and 3. The third stays on 1 once it ends. In the last, each tile lasts three
    /// calls.
    /// </summary>
    [Theory]
    [InlineData("0001", 3, "010")]
    [InlineData("0001/[0203/]", 6, "012323")]
    [InlineData("0001//", 4, "0111")]
    [InlineData("/s030102", 7, "1112221")]
    public void sprite_animation_scripts(string _script, int _calls, string _shown)
    {
        Assert.Equal(_shown, play(_script, _calls));
    }

    [Fact]
    public void sprite_animation_jumps_to_marks_and_turns()
    {
        Assert.Equal("0123", play("00#101#20203", 4));
        // After the jump to mark 2, the next call shows tile 2.
        xSP.jump_anime(0, 2);
        xSP.animation(0);
        Assert.Equal(2, tile(sprite()));

        Assert.Equal("6", play("/r4006", 1));
        Assert.Equal(90f, GameObject.Find("Sprite").transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void sound_fades_in_up_to_full_volume()
    {
        canvas();
        AudioSource sound = new GameObject("sound").AddComponent<AudioSource>();
        sound.gameObject.AddComponent<xSound_fio>();
        xHost.run(1);
        xSound_fio.set_volume(0.5f);
        xSound_fio.fade_in();
        xHost.run(10);
        // Ten frames after fade_in the volume is halfway from 0.5 to full, and thirty more frames
        // bring it above 0.95 without passing 1.
        Assert.Equal(0.75f, sound.volume, 3);
        xHost.run(30);
        Assert.True(sound.volume > 0.95f && sound.volume <= 1);
    }

    [Fact]
    public void tilemap_fades_the_bg_and_shows_holds_and_hides_the_caption()
    {
        canvas();
        GameObject c = GameObject.Find("Canvas");
        GameObject telop = new GameObject("telop");
        telop.transform.parent = c.transform;
        TMPro.TextMeshProUGUI caption = new GameObject("escape").AddComponent<TMPro.TextMeshProUGUI>();
        caption.transform.parent = telop.transform;
        new GameObject("screenMaskAll").AddComponent<Image>().transform.parent = c.transform;
        xBG.load_texture(new Texture2D(40, 40), 0);
        xBG.assign(0, 0, 40, 40);
        xBG.create(0, 1, 1);
        xTilemap_fio fio = c.AddComponent<xTilemap_fio>();
        xHost.run(1);
        Assert.Equal(0f, caption.color.a);

        xTilemap_fio.fade_in();
        xHost.run(20);
        // Twenty frames of fade_in reach half alpha, and 45 frames of fade_out take it to 0 or
        // below.
        Assert.Equal(0.5f, tilemap().color.a, 3);
        xTilemap_fio.fade_out();
        xHost.run(45);
        Assert.True(tilemap().color.a <= 0);

        xTilemap_fio.telop_fade_in();
        xHost.run(45);
        // The caption ends just under full alpha, keeps that exact value through 110 frames, then
        // reaches 0 within 60 more.
        Assert.True(caption.color.a > 0.9f && caption.color.a < 1);
        float held = caption.color.a;
        xHost.run(110);
        Assert.Equal(held, caption.color.a);
        xHost.run(60);
        Assert.True(caption.color.a <= 0);

        fio.set_screenMaskAll(new Color(0, 0, 0, 0.25f));
        Assert.Equal(new Color(0, 0, 0, 0.25f), GameObject.Find("Canvas/screenMaskAll").GetComponent<Image>().color);
    }

    [Fact]
    public void players_are_looked_up_by_index()
    {
        playersMan man = new GameObject("man").AddComponent<playersMan>();
        man.DB = new playersDB();
        players second = new players { index = 1 };
        man.DB.playersList.Add(new players());
        man.DB.playersList.Add(second);
        Assert.Same(second, man.Get(1));
        // Asking past the two entries throws instead of returning null.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => man.Get(2));
    }
}
