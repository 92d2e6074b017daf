/*
 * Tests for the menu, intro, credits, loading, level-exit, checkpoint and camera scripts. Each one
 * builds GameObjects, advances simulated time with World.Run in 0.02-second frames, then checks
 * the active scene name, a sprite, an alpha, a shared static or a position. The constructor resets
 * the world before each test. Tests that check a second case call World.Fresh again partway
 * through, while the level-exit test's second half keeps the statics from its first half.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Screens and level flow.
public class ScreenTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public ScreenTests() => World.Fresh();

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Sets the public spriteRenderer and spriteArray fields by reflection, so T must declare both
    /// under exactly these names or GetField returns null and the call throws. The object is
    /// activated only after both fields are filled.
    /// </summary>
    static T Slides<T>(int count) where T : MonoBehaviour, new()
    {
        GameObject obj = Level.Block("Slides", "Untagged", 0f, 0f, 0f);
        T script = obj.AddComponent<T>();
        typeof(T).GetField("spriteRenderer").SetValue(script, obj.GetComponent<SpriteRenderer>());
        typeof(T).GetField("spriteArray").SetValue(script, Level.Sprites("slide", count));
        obj.SetActive(true);
        return script;
    }

    [Fact]
    public void StudioIntroFadesToTheLastSlideWhichStaysAndOpensTheIntro()
    {
        MireRelIntro_Script intro = Slides<MireRelIntro_Script>(2);
        SpriteRenderer renderer = intro.spriteRenderer;
        // After one second the alpha sits between 0.4 and 0.6, so the fade is partway through; by
        // 7.7 seconds it has nearly reached full.
        World.Run(1f);
        Assert.InRange(renderer.color.a, 0.4f, 0.6f);
        World.Run(6.7f);
        Assert.InRange(renderer.color.a, 0.8f, 0.95f);
        // Calling Menu on a slide before the last one loads no scene; within about 0.24 seconds it
        // moves to slide1 instead, which then stays through 20 more seconds.
        intro.Menu();
        World.Run(0.04f);
        Assert.Equal("", Scene);
        World.Run(0.2f);
        Assert.Equal("slide1", renderer.sprite.name);
        World.Run(20f);
        Assert.Equal("slide1", renderer.sprite.name);
        // On the last slide, Menu loads the Intro scene within a single frame.
        intro.Menu();
        World.Run(0.02f);
        Assert.Equal("Intro", Scene);
    }

    [Fact]
    public void StoryIntroSkipsOnlyAfterTwoSecondsAndEndsAtTheMenuAfterSixSlides()
    {
        intro_script intro = Slides<intro_script>(6);
        // A skip at about one second is ignored and loads no scene.
        World.Run(1f);
        intro.Menu();
        World.Run(0.02f);
        Assert.Equal("", Scene);
        // Left alone, slide5 is showing at about 39.5 seconds, and the MainMenu scene has loaded
        // 0.2 seconds later.
        World.Run(38.5f);
        Assert.Equal("slide5", intro.spriteRenderer.sprite.name);
        Assert.Equal("", Scene);
        World.Run(0.2f);
        Assert.Equal("MainMenu", Scene);

        World.Fresh();
        intro = Slides<intro_script>(6);
        // Once 2.1 seconds have passed, Menu loads MainMenu within one frame.
        World.Run(2.1f);
        intro.Menu();
        World.Run(0.02f);
        Assert.Equal("MainMenu", Scene);
    }

    [Theory]
    [InlineData("PlayGame", "level 1")]
    [InlineData("Options", "Credits")]
    [InlineData("HowToPlay", "HowToPlay")]
    [InlineData("BacktoMainMenu", "MainMenu")]
    public void MainMenuButtonsLoadTheirScenes(string button, string scene)
    {
        MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
        typeof(MainMenu).GetMethod(button).Invoke(menu, null);
        World.Run(0.02f);
        Assert.Equal(scene, Scene);
    }

    [Fact]
    public void MenuQuitsAndSelectsItsButtons()
    {
        EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject play = new GameObject("Play");
        GameObject first = new GameObject("First");
        first.SetActive(false);
        // FirstButton is activated only after PlayButton is set, so its startup code can select
        // that object.
        first.AddComponent<FirstButton>().PlayButton = play;
        first.SetActive(true);
        World.Run(0.02f);
        Assert.Same(play, events.currentSelectedGameObject);

        MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
        // With Extra unset, StartButton leaves the Play selection unchanged; once Extra is set,
        // StartButton selects Extra.
        menu.StartButton();
        Assert.Same(play, events.currentSelectedGameObject);
        menu.Extra = new GameObject("Extra").AddComponent<Button>();
        menu.StartButton();
        Assert.Same(menu.Extra.gameObject, events.currentSelectedGameObject);

        bool quit = false;
        // QuitGame is detected through the Application.quitting event.
        Application.quitting += () => quit = true;
        menu.QuitGame();
        Assert.True(quit);
    }

    [Fact]
    public void ChangeResolutionFlipsFullscreen()
    {
        MainMenu menu = new GameObject("Menu").AddComponent<MainMenu>();
        // World.Fresh sets fullscreen to 0, so the first call turns fullscreen on at 1920 wide and
        // the second turns it off again.
        menu.ChangeResolution();
        Assert.Equal(1, PauseMenu.fullscreen);
        Assert.True(Screen.fullScreen);
        Assert.Equal(1920, Screen.width);
        menu.ChangeResolution();
        Assert.Equal(0, PauseMenu.fullscreen);
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void CreditsSkipAfterSixSecondsAndEndByThemselves()
    {
        CreditsBackToMenu credits = new GameObject("Credits").AddComponent<CreditsBackToMenu>();
        // Menu at about 5.92 seconds is ignored; by about 6.14 seconds it loads MainMenu.
        World.Run(5.9f);
        credits.Menu();
        World.Run(0.02f);
        Assert.Equal("", Scene);
        World.Run(0.2f);
        credits.Menu();
        World.Run(0.02f);
        Assert.Equal("MainMenu", Scene);

        World.Fresh();
        // With seconds set to 1, the credits load MainMenu on their own after 1.02 seconds.
        new GameObject("Credits").AddComponent<CreditsBackToMenu>().seconds = 1f;
        World.Run(1.02f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LoadingOverlayClearsAtTheStartAndComesBack()
    {
        Level.PauseAndLoading();
        SpriteRenderer overlay = Object.FindObjectOfType<loading>().GetComponent<SpriteRenderer>();
        // World.Fresh sets begin_loading to -1; within half a second the overlay has faded to zero
        // alpha and the script has set begin_loading to 0.
        World.Run(0.5f);
        Assert.True(overlay.color.a <= 0f);
        Assert.Equal(0, loading.begin_loading);
        // Setting begin_loading to 1 brings the overlay back to an alpha of at least 1.5 within
        // 0.4 seconds.
        loading.begin_loading = 1;
        World.Run(0.4f);
        Assert.True(overlay.color.a >= 1.5f);
    }

    [Fact]
    public void LevelExitGoesThroughTheShopToTheNextLevel()
    {
        Level.PauseAndLoading();
        GameObject player1 = Level.Player("Player", 0f, 0f), player2 = Level.Player("Player2", -1f, 0f);
        // The exit sits at x = 5. Player2 alone reaching it starts loading the Shop, and the coin
        // and potion counts are copied into LevelChange.
        Level.Exit(player1, player2, 5f, false);
        World.Run(1f);
        static1.coins = 7;
        static1.potions = 2;
        player2.transform.position = new Vector2(5f, 0f);
        World.Run(0.1f);
        Assert.Equal("", Scene);
        Assert.True(loading.begin_loading == 1);
        World.Run(0.4f);
        Assert.Equal("Shop", Scene);
        Assert.Equal(7, LevelChange.coin_count);
        Assert.Equal(2, LevelChange.potion_count);

        // World.Fresh is not called here, so the Shop scene and the saved counts carry over. With
        // the last argument true, player1 alone reaching the exit loads level 2.
        World.Audio = Level.Audio();
        Level.PauseAndLoading();
        player1 = Level.Player("Player", 0f, 0f);
        player2 = Level.Player("Player2", -1f, 0f);
        Level.Exit(player1, player2, 5f, true);
        World.Run(1f);
        Assert.Equal("Shop", Scene);
        player1.transform.position = new Vector2(5f, 0f);
        World.Run(0.5f);
        Assert.Equal("level 2", Scene);
    }

    [Fact]
    public void BothPlayersFallingRestartsTheLevelWithTheSavedCounts()
    {
        Level.PauseAndLoading();
        GameObject player1 = Level.Player("Player", 0f, 0f), player2 = Level.Player("Player2", -1f, 0f);
        Level.Exit(player1, player2, 5f, false);
        LevelChange.coin_count = 3;
        LevelChange.potion_count = 1;
        // The live coin count is set to 9 so that the restored value of 3 can be told apart from
        // it.
        static1.coins = 9;
        World.Run(1f);
        // One player dropping to y = -6 reloads nothing; once both have fallen, level 1 reloads
        // and static1 takes the counts saved in LevelChange.
        player1.transform.position = new Vector2(0f, -6f);
        World.Run(1f);
        Assert.Equal("", Scene);
        player2.transform.position = new Vector2(0f, -6f);
        World.Run(0.3f);
        Assert.Equal("level 1", Scene);
        Assert.Equal(3, static1.coins);
        Assert.Equal(1, static1.potions);
    }

    [Fact]
    public void CheckpointSavesOnceAndPlayersStartBesideIt()
    {
        GameObject flag = Level.Block("Flag", "Untagged", 3f, 0.5f, 0.5f, 1f, true);
        checkpoint point = flag.AddComponent<checkpoint>();
        point.SliceFlag = new Sprite { name = "raised" };
        flag.SetActive(true);
        GameObject player2 = Level.Player("Player2", 0f, 0f);
        World.Run(1f);
        static1.coins = 4;
        // Touching the flag raises it, plays the Checkpoint sound and saves the current coins (4)
        // into LevelChange.
        player2.transform.position = new Vector2(3f, 0f);
        World.Run(0.04f);
        Assert.Equal("raised", flag.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(World.Played("Checkpoint"));
        Assert.Equal(4, LevelChange.coin_count);
        // The sound is stopped first, so the false result below shows that the sound did not play
        // again.
        World.Hush();
        static1.coins = 8;
        // Leaving and touching the flag again with 8 coins keeps the saved 4 and plays no sound,
        // so the checkpoint saves only once.
        player2.transform.position = new Vector2(0f, 0f);
        World.Run(0.04f);
        player2.transform.position = new Vector2(3f, 0f);
        World.Run(0.04f);
        Assert.Equal(4, LevelChange.coin_count);
        Assert.False(World.Played("Checkpoint"));

        World.Fresh();
        // With a saved point of (3, 0.5), the players start 0.2 to either side of it: player1 at
        // 3.2 and player2 at 2.8, both at y 0.5.
        LevelChange.x = 3f;
        LevelChange.y = 0.5f;
        GameObject player1 = Level.Player("Player", 0f, 0f);
        player2 = Level.Player("Player2", -1f, 0f);
        World.Run(0.02f);
        Assert.Equal(3.2f, World.At(player1).x, 2);
        Assert.Equal(2.8f, World.At(player2).x, 2);
        Assert.Equal(0.5f, World.At(player2).y, 2);
    }

    [Fact]
    public void OpeningCameraZoomsOutAndSettlesAtTheOrigin()
    {
        GameObject view = new GameObject("Camera");
        view.SetActive(false);
        Camera camera = view.AddComponent<Camera>();
        view.AddComponent<cool_camera>().frame_stuff = camera;
        // frame_stuff is assigned before activation so the script has the camera at startup.
        view.SetActive(true);
        // At 2.4 seconds the view is zoomed in to size 1.26 at y -3. It then grows and rises until
        // it settles at size 4 on the origin, with z at -10.
        World.Run(2.4f);
        Assert.Equal(1.26f, camera.orthographicSize, 3);
        Assert.Equal(-3f, World.At(view).y, 3);
        World.Run(1f);
        Assert.True(camera.orthographicSize > 1.5f && World.At(view).y > -3f);
        World.Run(4f);
        Assert.Equal(4f, camera.orthographicSize);
        Assert.Equal(0f, World.At(view).y);
        Assert.Equal(-10f, World.At(view).z);
    }

    [Fact]
    public void PlayerTwoIsDrawnTowardTheCameraOnlyWhenFarFromIt()
    {
        GameObject view = new GameObject("Camera");
        view.transform.position = new Vector3(10f, 0f, -10f);
        GameObject player2 = Level.Block("Player2", "Player2", 6f, 0f, 0f);
        player2.AddComponent<Rigidbody2D>();
        player2_stay_onscreen stay = player2.AddComponent<player2_stay_onscreen>();
        stay.Camera = view;
        // The camera is at x = 10 with max_distance 5. At x = 6 (distance 4) player2 stays put; at
        // x = 0 (distance 10) one frame moves it to about x = 0.1.
        stay.max_distance = 5f;
        player2.SetActive(true);
        World.Run(0.1f);
        Assert.Equal(6f, World.At(player2).x);
        player2.transform.position = new Vector2(0f, 0f);
        World.Run(0.02f);
        Assert.Equal(0.1f, World.At(player2).x, 3);
    }
}
