/*
 * Covers the boot path and saving. Tests start from the loading scene or from a bare DataManager,
 * wait on the active scene name with Engine.RunUntil, and drive the game through Program.Do, whose
 * return value is the time the caller runs next. NewProcess clears static state to mimic a
 * relaunch, so values read back after a new DataManager show what PlayerPrefs kept. Key names pass
 * through Xxtea, so raw PlayerPrefs are read by encrypting the name first.
 */
using System.IO;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Boot_shuts_the_doors_plays_the_loading_sound_and_loads_the_menu()
    {
        FirstScene.Build();
        Dialog_Loading loading = Object.FindObjectOfType<Dialog_Loading>();
        RectTransform door = (RectTransform)Scene.Get(loading, "doorLeft");

        // At 0.3 seconds the left door is partway in, between -599 and -1. By 0.9 seconds it sits
        // closed at 0, and the second AudioSource plays LoadingSFX.
        Engine.Run(0.3f);
        Assert.InRange(door.anchoredPosition.x, -599f, -1f);
        Engine.Run(0.6f);
        Assert.Equal(0f, door.anchoredPosition.x);
        Assert.Equal("LoadingSFX", GameObject.Find("SoundManager").GetComponents<AudioSource>()[1].clip.name);

        // Once the menu is active the loader is gone, while DataManager, InappController and
        // AdsController persist.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 5f));
        Assert.True(Object.FindObjectOfType<LoadingMenu>() == null);
        Assert.True(DataManager.Instance != null);
        Assert.NotNull(Object.FindObjectOfType<InappController>());
        Assert.NotNull(Object.FindObjectOfType<AdsController>());
    }

    [Fact]
    public void The_start_makes_each_scene_the_game_loads_and_the_player_lines_lead_into_the_battle()
    {
        StartServer();
        FirstScene.RegisterScenes();
        SceneManager.LoadScene("loadingFirst");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 5f));
        DataManager data = DataManager.Instance;
        // A click command returns 0, so no wait follows it.
        Assert.Equal(0f, Program.Do("SceneMenu.OnClickStart"));
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));
        Engine.Run(1f);
        GameStatic.Diamond = 7;
        // Diamonds set on the map must survive the move into battle, and DataManager must remain
        // the same instance.
        Program.Do("BtnBoss0.OnClickBoss");
        Program.Do("Dialog_Battle.OnClickBattle");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "game", 5f));
        Assert.Same(data, DataManager.Instance);
        Assert.Equal(7, (int)GameStatic.Diamond);

        GameManager gm = Object.FindObjectOfType<GameManager>();
        Assert.True(Engine.RunUntil(() => gm.idxWave == 1, 5f));
        // A wait command returns its seconds.
        Assert.Equal(2.5f, Program.Do("wait 2.5"));
        // A tap at screen point 1440, 540 sets the player's goal to that world point. A drag from
        // 1800 to 200 pans the camera to an x between 14 and 15 without moving the goal.
        Program.Do("tap 1440 540");
        Vector3 tapped = Camera.main.ScreenToWorldPoint(new Vector3(1440f, 540f, 0f));
        Assert.Equal((Vector2)tapped, Object.FindObjectOfType<PlayerController>().goal);
        Program.Do("drag 1800 540 200 540");
        Assert.InRange(Camera.main.transform.position.x, 14f, 15f);
        Assert.Equal((Vector2)tapped, Object.FindObjectOfType<PlayerController>().goal);
    }

    [Fact]
    public void The_readme_session_wins_stage_0_by_lines_returns_to_the_map_and_claims_achievement_0_once()
    {
        StartServer();
        FirstScene.RegisterScenes();
        SceneManager.LoadScene("loadingFirst");
        string readme = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "README.md"));
        // The piped printf text in the README is split on its literal \n separators into command
        // lines. The last line must claim an achievement item.
        string[] lines = Regex.Match(readme, @"printf '(.*?)' \| dotnet run --project example").Groups[1].Value.Split("\\n", System.StringSplitOptions.RemoveEmptyEntries);
        Assert.StartsWith("AchievementItem(Clone)#", lines[^1]);
        foreach (string line in lines[..^1])
        {
            // Each command's returned time is run before the next command.
            Engine.Run(Program.Do(line));
        }
        Assert.Equal("map", SceneManager.GetActiveScene().name);
        Assert.InRange(GameStatic.StagePrefs[0].level, 1, 3);

        int diamonds = GameStatic.Diamond;
        // Claiming the achievement once adds 5 diamonds, and a second claim adds nothing.
        Program.Do(lines[^1]);
        Assert.Equal(diamonds + 5, (int)GameStatic.Diamond);
        Program.Do(lines[^1]);
        Assert.Equal(diamonds + 5, (int)GameStatic.Diamond);

        // The stage level survives a relaunch.
        NewProcess();
        FirstScene.Make<DataManager>();
        Assert.InRange(GameStatic.StagePrefs[0].level, 1, 3);
    }

    [Fact]
    public void First_launch_writes_the_save_and_a_later_launch_restores_it()
    {
        FirstScene.Make<DataManager>();
        // The first launch writes a FirstGame marker, zero diamonds, 61 stage entries and 35
        // tutorial flags.
        Assert.True(PlayerPrefs.HasKey(Xxtea.Encrypt("FirstGame")));
        Assert.Equal("0", Xxtea.Decrypt(PlayerPrefs.GetString(Xxtea.Encrypt("Diamond"))));
        Assert.Equal(61, PlayerPrefsX.GetStringArray(Xxtea.Encrypt("StagePrefs")).Length);
        Assert.Equal(35, PlayerPrefsX.GetIntArray(Xxtea.Encrypt("Tutorials")).Length);

        GameStatic.Diamond = 345;
        GameStatic.HeroPrefs[0].Level = 7;
        GameStatic.StagePrefs[1].unlock = 1;
        GameStatic.Tutorials[0] = 1;
        DataManager.Instance.SaveGame();
        DataManager.Instance.SaveTutorial();
        // The prefs file holds no plain Diamond text, because names are stored encrypted.
        Assert.DoesNotContain("Diamond", File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")));

        NewProcess();
        Assert.Equal(0, (int)GameStatic.Diamond);
        FirstScene.Make<DataManager>();
        Assert.Equal(345, (int)GameStatic.Diamond);
        Assert.Equal(7, GameStatic.HeroPrefs[0].Level);
        Assert.Equal(1, GameStatic.StagePrefs[1].unlock);
        Assert.Equal(1, GameStatic.Tutorials[0]);
        // A relaunch with saved diamonds does not block the user.
        Assert.Equal(0, (int)GameStatic.blockUser);

        DataManager data = DataManager.Instance;
        GameStatic.Diamond = 400;
        // A second DataManager leaves the first instance in place and does not reload, so the
        // unsaved 400 stays.
        FirstScene.Make<DataManager>();
        Engine.Run(0.1f);
        Assert.Same(data, DataManager.Instance);
        Assert.Equal(400, (int)GameStatic.Diamond);

        string prefs = System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
        for (int run = 0; run < 2; run++)
        {
            NewProcess();
            // The game is relaunched twice more through the full boot path, each time with the
            // prefs file's write time a second later. Both times the saved values must come back.
            File.SetLastWriteTimeUtc(prefs, File.GetLastWriteTimeUtc(prefs).AddSeconds(1));
            FirstScene.RegisterScenes();
            SceneManager.LoadScene("loadingFirst");
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 5f));
            Program.Do("SceneMenu.OnClickStart");
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "map", 5f));
            Assert.Equal(345, (int)GameStatic.Diamond);
            Assert.Equal(7, GameStatic.HeroPrefs[0].Level);
        }
    }

    [Fact]
    public void A_first_launch_that_already_holds_diamonds_blocks_the_user()
    {
        // Diamonds already held when a first launch runs mark the user as blocked.
        GameStatic.Diamond = 50;
        FirstScene.Make<DataManager>();
        Assert.Equal(1, (int)GameStatic.blockUser);
    }
}
