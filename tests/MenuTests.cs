/*
 * Drives the menu scene and the social sign-in controller through the test engine and checks what
 * survives a relaunch. Each test builds the menu, runs frames with Engine.Run, and calls
 * NewProcess to start over, then checks what was kept in PlayerPrefs and on the game server that
 * StartServer runs. Sign-in identities come from the FACEBOOK_USER_ID and GOOGLE_USER_ID
 * environment variables. Dispose clears them so one test's user never carries into the next.
 * Private helpers read UI flags and GameStatic members by name through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest, IDisposable
{
    private const string FacebookUser = "FACEBOOK_USER_ID", GoogleUser = "GOOGLE_USER_ID";

    /// <summary>
    /// Both sign-in variables are cleared before the base cleanup, because environment variables
    /// are process-wide and would otherwise let the next test's login succeed.
    /// </summary>
    void IDisposable.Dispose()
    {
        Environment.SetEnvironmentVariable(FacebookUser, null);
        Environment.SetEnvironmentVariable(GoogleUser, null);
        Dispose();
    }

    /// <summary>
    /// Reads a private GameObject field of the menu through Scene.Get and reports whether that
    /// object is active itself, so a hidden parent does not change the answer.
    /// </summary>
    private static bool Shown(SceneMenu menu, string field)
    {
        return ((GameObject)Scene.Get(menu, field)).activeSelf;
    }

    /// <summary>
    /// Waits up to 5 seconds of engine time for the named scene to become active and returns false
    /// on timeout, so the caller's Assert reports it.
    /// </summary>
    private static bool InScene(string name)
    {
        return Engine.RunUntil(() => SceneManager.GetActiveScene().name == name, 5f);
    }

    [Fact]
    public void Music_and_sound_toggles_show_their_X_and_are_kept_after_a_restart()
    {
        SceneMenu menu = MenuScene.Build();
        // A tenth of a second lets the menu's startup frames run before the X icons are read.
        Engine.Run(0.1f);
        Assert.False(Shown(menu, "musicX"));
        Assert.False(Shown(menu, "soundX"));
        // The first AudioSource on SoundManager is the music channel, as the clip name check
        // confirms.
        AudioSource music = GameObject.Find("SoundManager").GetComponents<AudioSource>()[0];
        Assert.Equal("menu", music.clip.name);

        menu.OnClickMusic();
        menu.OnClickSound();
        Assert.True(Shown(menu, "musicX"));
        Assert.True(Shown(menu, "soundX"));
        // Turning music off must mute the channel at once, not only show the X.
        Assert.Equal(0f, music.volume);

        // After the relaunch both toggles must come back from the saved settings, with both X
        // icons shown and IsMusic false.
        NewProcess();
        menu = MenuScene.Build();
        Engine.Run(0.1f);
        Assert.True(Shown(menu, "musicX"));
        Assert.True(Shown(menu, "soundX"));
        Assert.False(SoundManager.IsMusic);

        // One more click turns music back on and clears its X.
        menu.OnClickMusic();
        Assert.False(Shown(menu, "musicX"));
        Assert.True(SoundManager.IsMusic);
    }

    [Fact]
    public void Facebook_login_creates_the_cloud_save_and_a_login_on_another_device_restores_every_field()
    {
        GameServer server = StartServer();
        Environment.SetEnvironmentVariable(FacebookUser, "fb-1");
        SceneMenu menu = MenuScene.Build();
        Engine.Run(0.1f);
        var kept = new Dictionary<string, string>();
        // Numbers start above 100 and rise by one for each field, so every field gets a distinct
        // value that a restore into the wrong field would expose; for example, the first int field
        // gets 101 and the next 102.
        int n = 100;
        // Walks every public field of UserSaveData and changes the GameStatic member with the same
        // name, chosen by its runtime type.
        foreach (FieldInfo f in typeof(UserSaveData).GetFields())
        {
            object value = Kept(f.Name);
            switch (value)
            {
                case ObscuredInt _: Keep(f.Name, (ObscuredInt)(++n)); break;
                case int _: Keep(f.Name, ++n); break;
                case float _: Keep(f.Name, ++n + 0.5f); break;
                // For int arrays only element 1 changes; for any other array, the first int field
                // of element 1 gets the next number.
                case int[] a: a[1] = ++n; break;
                case Array a:
                    object record = a.GetValue(1);
                    Array.Find(record.GetType().GetFields(), r => r.FieldType == typeof(int)).SetValue(record, ++n);
                    break;
            }
            // The JSON of each member after the change is the value it must have again after the
            // restore.
            kept[f.Name] = JsonUtility.ToJson(Kept(f.Name));
        }

        // Login value 1 marks a Facebook sign-in, and the upload must carry the current diamond
        // count.
        MenuScene.Login(menu).LoginWithFacebook();
        Assert.True(InScene("map"));
        Assert.Equal(1, PlayerPrefs.GetInt("login"));
        Assert.Contains("\"Diamond\":" + (int)GameStatic.Diamond, server.GetUserData("fb-1"));

        // Deleting the PlayerPrefs file and then relaunching leaves only the server copy, as on a
        // second device.
        File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"));
        NewProcess();
        menu = MenuScene.Build();
        Engine.Run(0.1f);
        // With no saved sign-in, the login dialog opens by itself.
        Assert.True(Shown(menu, "_loginDialog"));
        MenuScene.Login(menu).LoginWithFacebook();
        Assert.True(InScene("map"));
        // Comparing by JSON checks arrays and obscured values by content rather than by reference.
        foreach (KeyValuePair<string, string> field in kept)
        {
            Assert.True(field.Value == JsonUtility.ToJson(Kept(field.Key)), field.Key + " not restored");
        }

        // A third launch keeps the local sign-in: the saved user id is read back, and neither the
        // dialog nor the button shows.
        NewProcess();
        menu = MenuScene.Build();
        Engine.Run(0.1f);
        Assert.Equal("fb-1", SocialLoginController._userID);
        Assert.False(Shown(menu, "_loginDialog"));
        Assert.False(Shown(menu, "_loginButton"));
    }

    private static object Kept(string name)
    {
        return typeof(GameStatic).GetField(name)?.GetValue(null) ?? typeof(GameStatic).GetProperty(name).GetValue(null);
    }

    private static void Keep(string name, object value)
    {
        FieldInfo field = typeof(GameStatic).GetField(name);
        if (field != null)
        {
            field.SetValue(null, value);
        }
        else
        {
            typeof(GameStatic).GetProperty(name).SetValue(null, value);
        }
    }

    /// <summary>
    /// Each row gives the saved login value, the user id set before the first frame, and whether
    /// the dialog and the login button should show. The login values follow the other tests: 1 for
    /// Facebook, 2 for Google, 3 for guest.
    /// </summary>
    [Theory]
    [InlineData(1, "", true, true)]
    [InlineData(1, "Default", true, true)]
    [InlineData(3, "fb-1", false, true)]
    [InlineData(2, "g-1", false, false)]
    public void The_login_dialog_shows_until_a_user_id_is_kept_and_a_guest_gets_only_the_button(int login, string userId, bool dialog, bool button)
    {
        PlayerPrefs.SetInt("login", login);
        SceneMenu menu = MenuScene.Build();
        // This is set after Build but before the first Engine.Run, so the menu's start logic reads
        // this id.
        SocialLoginController._userID = userId;
        Engine.Run(0.1f);
        Assert.Equal(dialog, Shown(menu, "_loginDialog"));
        Assert.Equal(button, Shown(menu, "_loginButton"));
    }

    [Fact]
    public void Guest_login_loads_the_map_and_uploads_under_the_shared_default_id()
    {
        GameServer server = StartServer();
        SceneMenu menu = MenuScene.Build();
        Engine.Run(0.1f);
        MenuScene.Login(menu).LoginWithGuest();
        Assert.True(InScene("map"));
        Assert.Equal(3, PlayerPrefs.GetInt("login"));
        // The guest upload may land a frame later, so the server is polled for up to a second
        // under the shared id "Default".
        Assert.True(Engine.RunUntil(() => server.GetUserData("Default") != null, 1f));
    }

    [Fact]
    public void A_sign_in_without_a_user_shows_the_failure_popup_and_Google_signs_in_its_own_id()
    {
        GameServer server = StartServer();
        SceneMenu menu = MenuScene.Build();
        Engine.Run(0.1f);
        SocialLoginController login = MenuScene.Login(menu);

        // Neither user variable is set, so both sign-ins fail, each with its own popup message.
        login.LoginWithFacebook();
        Assert.Equal("Login Failed", MNPopup.Last?.Title);
        Assert.Equal("Please login to sync other devices!", MNPopup.Last.Message);
        login.LoginWithGoogle();
        Assert.Equal("Please check your connection and try again!", MNPopup.Last.Message);
        // Half a second more shows that no delayed scene change and no saved login value follow a
        // failure.
        Engine.Run(0.5f);
        Assert.NotEqual("map", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("login"));

        // Setting the Google id now lets the same controller succeed on its next attempt without a
        // rebuild.
        Environment.SetEnvironmentVariable(GoogleUser, "g-1");
        login.LoginWithGoogle();
        Assert.True(InScene("map"));
        Assert.Equal(2, PlayerPrefs.GetInt("login"));
        Assert.Equal("g-1", SocialLoginController._userID);
        Assert.NotNull(server.GetUserData("g-1"));
    }

    [Fact]
    public void A_failed_upload_or_fetch_of_the_cloud_save_hides_the_loading_dialog_shows_the_failure_popup_and_keeps_no_sign_in()
    {
        GameServer server = StartServer();
        Environment.SetEnvironmentVariable(FacebookUser, "fb-1");
        SceneMenu menu = MenuScene.Build();
        Engine.Run(0.1f);
        SocialLoginController login = MenuScene.Login(menu);
        // The address is kept so it can be restored for the final guest login.
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

        login.LoginWithFacebook();
        // The address is removed right after the Facebook login starts, so its cloud-save request
        // fails in flight.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Engine.Run(0.5f);
        Assert.False(login._loadingDialog.activeSelf);
        Assert.Equal("Please check your connection and try again!", MNPopup.Last?.Message);
        Assert.Null(server.GetUserData("fb-1"));

        // A second attempt while the address is still missing shows the loading dialog at once and
        // hides it again when the fetch fails.
        login.LoginWithFacebook();
        Assert.True(login._loadingDialog.activeSelf);
        Engine.Run(0.5f);
        Assert.False(login._loadingDialog.activeSelf);
        Assert.NotEqual("map", SceneManager.GetActiveScene().name);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        login.LoginWithGuest();
        Assert.True(InScene("map"));
        // One more frame lets any pending upload finish. The Facebook id must still have no
        // record, so the failed attempts left no sign-in behind and the guest upload went
        // elsewhere.
        Engine.Run(0.1f);
        Assert.Null(server.GetUserData("fb-1"));
    }

    [Fact]
    public void Start_closes_the_doors_loads_the_map_and_the_map_load_saves_and_uploads_both_records()
    {
        GameServer server = StartServer();
        SceneMenu menu = MenuScene.Build();
        Engine.Run(0.1f);
        // These values are set before Start so the save made on the map load can be checked both
        // locally and on the server.
        GameStatic.Diamond = 77;
        GameStatic.HeroPrefs[0].Level = 4;

        menu.OnClickStart();
        // After a second the loading dialog is up but the map is not yet active, so the scene
        // change waits for the doors.
        Engine.Run(1f);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Dialog_Loading>());
        Assert.NotEqual("map", SceneManager.GetActiveScene().name);
        Assert.True(InScene("map"));
        Engine.Run(0.1f);

        // The local save keeps both key and value Xxtea-encrypted, so the key is encrypted to look
        // it up and the value is decrypted to compare.
        Assert.Equal("77", Xxtea.Decrypt(PlayerPrefs.GetString(Xxtea.Encrypt("Diamond"))));
        Assert.Equal(77, (int)JsonUtility.FromJson<UserSaveData>(server.GetUserData("Default")).Diamond);
        // Hero levels travel in the PVP record, while diamonds go in the regular one.
        Assert.Equal(4, JsonUtility.FromJson<UserSavePVPData>(server.GetUserDataPVP("Default")).HeroPrefs[0].Level);
    }

    [Fact]
    public void Start_up_registers_the_nine_products_unpaid_and_starts_the_ad_and_sign_in_services()
    {
        Environment.SetEnvironmentVariable(GoogleUser, "g-1");
        // Console output is redirected so the ad service's start line can be found, and the
        // finally block restores it even if startup throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            FirstScene.Make<InappController>();
            FirstScene.Make<AdsController>();
            Engine.Run(0.1f);
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Heyzap: Start", log.ToString());
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.Equal("g-1", Social.localUser.id);
        // Five diamond packs are consumable and four packages are one-time purchases, nine
        // products in all.
        string[] consumable = { InappController.diamond_150, InappController.diamond_1000, InappController.diamond_2200, InappController.diamond_3500, InappController.diamond_4500 };
        string[] once = { InappController.propPackage, InappController.propPAVIA, InappController.propThad, InappController.set_vip };
        foreach (string id in consumable)
        {
            Assert.Equal(ProductType.Consumable, InappController.m_StoreController.products.WithID(id).definition.type);
        }
        foreach (string id in once)
        {
            Assert.Equal(ProductType.NonConsumable, InappController.m_StoreController.products.WithID(id).definition.type);
        }

        // With no payment completed, the purchase adds no diamonds.
        InappController.Buy(InappController.diamond_1000);
        Assert.Equal(0, (int)GameStatic.Diamond);
    }
}
