/*
 * Runs whole scenes through xHost. start loads a scene, run advances frames, and step sends one
 * press of a key or of a named row such as save2. The tests then read the active scene's name, the
 * UI colours and texts, and the shared values on xGlobal, xGameMain and xKeyConfig. The flow
 * follows the game from Title through Select and Prologue to GameMain, and from Ending back to
 * Title. Files written by save() are read back by the GameMain save list.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : xTestBase
{
    [Fact]
    public void title_reveals_wraps_its_cursor_and_new_game_reaches_select()
    {
        xGlobal.play_time = 5;
        xHost.start("Title");
        xHost.run(25);
        // Title resets the preset play time of 5 to 0, and within 25 frames screenMask has faded
        // out.
        Assert.Equal(0u, xGlobal.play_time);
        Assert.True(image("screenMask").a <= 0);

        // The cursor starts on NewGame, and Up wraps to the last item; the chosen item is white
        // and the others gray.
        xHost.step("UpArrow");
        Assert.Equal(Color.white, image("KeyConfig"));
        Assert.Equal(Color.gray, image("NewGame"));
        xHost.step("DownArrow");
        Assert.Equal(Color.white, image("NewGame"));

        xHost.step("Z");
        // keys are ignored while the transition runs
        xHost.step("DownArrow");
        xHost.step("Z");
        Assert.Equal(Color.white, image("NewGame"));
        xHost.run(70);
        Assert.Equal("Select", scene());
        Assert.False(xGameMain.isLoad_start);
    }

    [Theory]
    [InlineData("DownArrow", "GameMain")]
    [InlineData("UpArrow", "KeyConfig")]
    public void title_items_reach_their_scenes(string _move, string _scene)
    {
        xHost.start("Title");
        xHost.run(25);
        // From NewGame, Down picks the load entry and Up wraps to KeyConfig.
        xHost.step(_move);
        xHost.step("Z");
        xHost.run(70);
        Assert.Equal(_scene, scene());
    }

    [Fact]
    public void title_takes_a_saved_key_table_and_keeps_the_defaults_without_one()
    {
        xHost.start("Title");
        xHost.run(2);
        // Without a saved table, B1 stays on Z.
        Assert.Equal(KeyCode.Z, xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);

        // decide on C, cancel on Z
        write(dir + xKeyConfig.filename, 276, 275, 273, 274, 120, 99, 122, 0, 0, 0, 0, 330, 332, 331);
        xHost.start("Title");
        xHost.run(25);
        Assert.Equal(KeyCode.C, xKeyConfig.keyWorks[(int)xKeyConfig.KeyNo.B1]);
        // The file also fills padWorks.
        Assert.Equal(KeyCode.JoystickButton1, xKeyConfig.padWorks[(int)xKeyConfig.KeyNo.B2]);
        xHost.step("C");
        xHost.run(70);
        Assert.Equal("Select", scene());
    }

    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 7)]
    [InlineData(2, 4)]
    public void select_sets_hp_max_and_goes_to_the_prologue(int _downs, int _hpMax)
    {
        xHost.start("Select");
        xHost.run(1);
        for (int i = 0; i < _downs; i++) xHost.step("DownArrow");
        xHost.step("Z");
        // Each row down lowers hp max by 3: 10, 7 and then 4.
        Assert.Equal(_hpMax, xGameMain.request_hpMax);
        Assert.Equal("Prologue", scene());
    }

    [Fact]
    public void prologue_loads_game_main_after_its_wait()
    {
        xHost.start("Prologue");
        // The wait is 121 frames, and GameMain loads on the 122nd.
        xHost.run(121);
        Assert.Equal("Prologue", scene());
        xHost.run(1);
        Assert.Equal("GameMain", scene());
    }

    [Fact]
    public void a_difficulty_and_a_save_row_give_a_file_that_the_next_save_list_shows()
    {
        xHost.start("Select");
        xHost.run(1);
        xHost.step("DownArrow");
        xHost.step("DownArrow");
        xHost.step("Z");
        // 122 frames cover the prologue, and 3600 more make one minute at 60 frames a second,
        // shown below as 00:01:00.
        xHost.run(122 + 3600);
        Assert.Equal("GameMain", scene());

        xHost.step("save2");
        xHost.run(1);
        Assert.True(File.Exists(dir + "save02.dat"));
        Assert.Equal(string.Empty, xGameMain.save_filename);

        xHost.start("GameMain");
        xHost.run(1);
        Assert.Equal("Stage 1", cell(2, "place").text);
        Assert.Equal("00:01:00", cell(2, "time").text);
        // Hp max 4, from the third difficulty, gives this colour.
        Assert.Equal(new Color(1f, 0.6f, 0.6f, 1), cell(2, "time").color);
    }

    [Fact]
    public void play_time_counts_while_not_held()
    {
        xHost.start("GameMain");
        xHost.run(10);
        // Play time rises by one each frame and stops while hold is set.
        Assert.Equal(10u, xGlobal.play_time);
        xGameMain.hold = true;
        xHost.run(10);
        Assert.Equal(10u, xGlobal.play_time);
    }

    [Fact]
    public void load_game_holds_until_a_load_row_restores_its_slot()
    {
        save(3, 2, 10, 7200);
        xHost.start("Title");
        xHost.run(25);
        xHost.step("DownArrow");
        xHost.step("Z");
        xHost.run(70);
        Assert.Equal("GameMain", scene());
        // The load route opens GameMain on hold, with play time at 0.
        Assert.True(xGameMain.hold);
        Assert.Equal(0u, xGlobal.play_time);

        // an empty slot changes nothing
        xHost.step("load0");
        xHost.run(1);
        Assert.True(xGameMain.hold);

        xHost.step("load3");
        // The slot is restored within the step itself, which also releases hold and clears
        // isLoad_start.
        Assert.Equal(2u, xGameMain.thisClass.nowStage);
        Assert.Equal(10u, xGameMain.thisClass.hpMax);
        Assert.Equal(7200u, xGlobal.play_time);
        Assert.False(xGameMain.hold);
        Assert.False(xGameMain.isLoad_start);
    }

    [Fact]
    public void save_rows_show_stage_time_and_a_colour_by_hp_max()
    {
        save(0, 1, 4, 0);
        save(1, 2, 7, 60 * 61);
        save(2, 0, 10, 60 * 3600 * 2);
        save(3, 0, 5, 0);
        xHost.start("GameMain");
        xHost.run(1);
        // Rows show the stored stage plus one. 60 * 61 frames are 61 seconds and 60 * 3600 * 2
        // frames are two hours.
        Assert.Equal("Stage 2", cell(0, "place").text);
        Assert.Equal("Stage 3", cell(1, "place").text);
        Assert.Equal("00:01:01", cell(1, "time").text);
        Assert.Equal("02:00:00", cell(2, "time").text);
        // Hp max 4 and 10 get their own colours, while 7 and 5 stay white.
        Assert.Equal(new Color(1f, 0.6f, 0.6f, 1), cell(0, "place").color);
        Assert.Equal(Color.white, cell(1, "place").color);
        Assert.Equal(new Color(0f, 0.7f, 1f, 1), cell(2, "place").color);
        Assert.Equal(Color.white, cell(3, "place").color);
        Assert.Equal("noData", cell(4, "place").text);
        Assert.Equal("", cell(4, "time").text);
    }

    static bool marked(int _row)
    {
        return GameObject.Find("Content").transform.GetChild(_row).Find("Image").gameObject.activeSelf;
    }

    static float scroll() { return GameObject.Find("Scrollbar Vertical").GetComponent<Scrollbar>().value; }

    [Fact]
    public void save_list_wraps_and_scrolls_by_pages_of_five()
    {
        xHost.start("GameMain");
        xHost.run(1);
        Assert.True(marked(0));
        xHost.step("UpArrow");
        // Up from row 0 wraps to row 14, the last of 15, and the bar goes to the bottom at 0.
        Assert.True(marked(14));
        Assert.False(marked(0));
        Assert.Equal(0f, scroll());
        xHost.step("DownArrow");
        Assert.True(marked(0));
        Assert.Equal(1f, scroll());
        for (int i = 0; i < 7; i++) xHost.step("DownArrow");
        // Three pages of five give the values 1, 0.5 and 0, and seven downs reach row 7 on the
        // middle page.
        Assert.Equal(0.5f, scroll());
    }

    [Fact]
    public void save_list_decides_once_and_cancel_releases_the_hold()
    {
        xHost.start("GameMain");
        xHost.run(1);
        xGameMain.hold = true;
        xHost.step("DownArrow");
        xHost.step("Z");
        // The first decide saves slot 1 at once; the second, on row 2, writes nothing, and within
        // 100 frames hold is released.
        Assert.True(File.Exists(dir + "save01.dat"));
        xHost.step("DownArrow");
        xHost.step("Z");
        xHost.run(100);
        Assert.False(File.Exists(dir + "save02.dat"));
        Assert.False(xGameMain.hold);

        xHost.start("GameMain");
        xHost.run(1);
        xGameMain.hold = true;
        // On a fresh list, X releases hold within the step.
        xHost.step("X");
        Assert.False(xGameMain.hold);
    }

    [Fact]
    public void ending_shows_the_play_time_waits_for_b1_and_fades_the_music_back_to_title()
    {
        // 100 hours, 2 minutes and 3 seconds at 60 frames a second.
        xGlobal.play_time = ((100 * 60 + 2) * 60 + 3) * 60;
        xHost.start("Ending");
        xHost.run(2170);
        Assert.Equal("Play time is 100:02:03", text("txt5").text);
        AudioSource music = GameObject.Find("Ending").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        // waits for a press, then for its release
        xHost.run(100);
        Assert.Equal(0f, image("mask3").a);
        Input.held.Add(KeyCode.Z);
        xHost.run(100);
        Assert.Equal(0f, image("mask3").a);
        Input.held.Remove(KeyCode.Z);
        // 21 frames after the release the music is fading but still plays. 25 more frames stop it
        // and reset its volume to 1, and 20 after that Title loads.
        xHost.run(21);
        Assert.True(music.volume < 0.6f && music.isPlaying);
        xHost.run(25);
        Assert.False(music.isPlaying);
        Assert.Equal(1f, music.volume);
        Assert.Equal("Ending", scene());
        xHost.run(20);
        Assert.Equal("Title", scene());
    }

    [Fact]
    public void f4_toggles_the_screen_once_a_press_r_reloads_and_the_camera_turns()
    {
        xHost.start("Title");
        xHost.run(25);
        // Holding F4 for two frames toggles the screen only once.
        bool full = Screen.fullScreen;
        Input.held.Add(KeyCode.F4);
        xHost.run(2);
        Input.held.Remove(KeyCode.F4);
        xHost.run(1);
        Assert.Equal(!full, Screen.fullScreen);
        Assert.Equal(1280, Screen.width);
        xHost.step("F4");
        Assert.Equal(full, Screen.fullScreen);

        Assert.Equal(60, Application.targetFrameRate);
        // 20 degrees a second, 30 frames
        Assert.Equal(20f * 30 / 60, GameObject.Find("Main Camera").transform.localRotation.eulerAngles.y, 2);

        // R reloads Title, so the cursor that moved down is back on NewGame.
        xHost.step("DownArrow");
        xHost.step("R");
        xHost.run(1);
        Assert.Equal("Title", scene());
        Assert.Equal(Color.white, image("NewGame"));
    }
}
