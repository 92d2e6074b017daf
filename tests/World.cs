/*
 * Puts the engine and every static the scripts share back to its starting value, builds a new
 * AudioManager, and steps simulated time in fixed 0.02-second frames. The statics outlive a single
 * test, so a test must call Fresh or Players before building objects. Played and Hush read the
 * AudioManager held in Audio.
 */
using System.Linq;
using UnityEngine;

/// <summary>A fresh scene for each test: the scripts' statics back to their start and an AudioManager.</summary>
static class World
{
    /// <summary>
    /// Replaced by each call to Fresh; Played and Hush always work on the current one.
    /// </summary>
    public static AudioManager Audio;
    public static GameObject Player1, Player2;

    public static void Fresh()
    {
        Engine.Reset();
        PauseMenu.isPaused = false;
        PauseMenu.fullscreen = 0;
        static1.coins = static1.potions = 0;
        static1.healthmax = static2.healthmax2 = 10;
        static1.weapons1 = new[] { 1, 0, 0, 0 };
        static2.weapons2 = new[] { 1, 0, 0, 0 };
        static1.Costs = new[] { 0, 50, 100, 75, 20, 50 };
        loading.loader = 1.5f;
        // Starts at -1, a value the loading script replaces with 0 after it starts.
        loading.begin_loading = -1;
        LevelChange.x = LevelChange.y = 0f;
        LevelChange.coin_count = LevelChange.potion_count = 0;
        BossScript.EvilGuyHealth = 3;
        BossScript.AttacksThrown = BossScript.LockedPlayerCannon = 0;
        BossScript.useCannon = false;
        FadeOutBoss.transparency = 1f;
        Audio = Level.Audio();
    }

    /// <summary>Fresh, with both players on the ground, past their first second's auto-heal.</summary>
    public static void Players()
    {
        Fresh();
        Level.Block("Ground", "ground", 0f, -1f, 40f, 1f).SetActive(true);
        Player1 = Level.Player("Player", 0f, -0.05f);
        Player2 = Level.Player("Player2", -3f, -0.05f);
        // 1.1 seconds is 55 frames. Afterwards all sounds are stopped, so Played begins false.
        Run(1.1f);
        Hush();
    }

    public static void Run(float seconds)
    {
        // Rounding instead of truncating keeps a quotient that lands just below a whole number
        // from losing a frame; 2.4 seconds gives 120 frames. Zero or negative seconds run no
        // frames.
        for (int frame = (int)System.Math.Round(seconds / 0.02f); frame > 0; frame--)
        {
            Engine.Step(0.02f);
        }
    }

    /// <summary>
    /// First throws if no sound has this name.
    /// </summary>
    public static bool Played(string name) => Audio.sounds.First(s => s.name == name).source.isPlaying;

    /// <summary>
    /// The sounds are copied to a list before each source is stopped.
    /// </summary>
    public static void Hush() => Audio.sounds.ToList().ForEach(s => s.source.Stop());

    public static Vector3 At(GameObject obj) => obj.transform.position;
}
