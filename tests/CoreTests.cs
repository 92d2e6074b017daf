/*
 * Builds small scenes through the Level helpers, advances them with World.Run, then asserts on
 * sound playback, the pause toggle and keyboard walking. xUnit makes a new instance of the class
 * for every fact, so the constructor's World.Fresh call runs before each one.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// Sounds, pause and player 1's Controls.
public class CoreTests
{
    public CoreTests() => World.Fresh();

    [Fact]
    public void AudioManagerPlaysTheNamedSoundAndIgnoresAnUnknownName()
    {
        GameObject player = Level.Player("Player", 0f, 0f);
        // The coin block overlaps the player placed at the origin, so the pickup is expected to
        // play "Coin" within 0.04 seconds while "Chest" stays unplayed.
        Level.Block("Coin", "Coin", 0.2f, 0f, 0.4f, 0.4f, true).SetActive(true);
        World.Run(0.04f);
        Assert.True(World.Played("Coin"));
        Assert.False(World.Played("Chest"));
        // Hush comes first so that the check afterwards sees only what playing an unknown name
        // does: no source in sounds may be playing.
        World.Hush();
        World.Audio.Play("NoSuchSound");
        Assert.DoesNotContain(World.Audio.sounds, s => s.source.isPlaying);
    }

    [Fact]
    public void EscapePausesAHazardAndASecondEscapeLetsItGoOn()
    {
        new GameObject("Pause").AddComponent<PauseMenu>();
        GameObject lava = Level.Block("Lava", "Untagged", 0f, 0f, 0f);
        lava.AddComponent<lava_attack>().direction = 1;
        lava.SetActive(true);
        // Escape is held for the whole half second and the lava stays at y 0; a second press
        // resumes it, and it climbs past y 1 in the next half second.
        Keyboard.current.Press(Key.Escape);
        World.Run(0.5f);
        Keyboard.current.Release(Key.Escape);
        Assert.True(PauseMenu.isPaused);
        Assert.Equal(0f, World.At(lava).y);
        Keyboard.current.Press(Key.Escape);
        World.Run(0.5f);
        Assert.False(PauseMenu.isPaused);
        Assert.True(World.At(lava).y > 1f);
    }

    [Fact]
    public void PlayerOneWalksRightThroughControlsWhileDIsHeld()
    {
        GameObject player = Level.Player("Player", 0f, 0f);
        World.Run(0.1f);
        Keyboard.current.Press(Key.D);
        // One second with D held puts player 1 near x 1 (0.9 to 1.1), about one unit per second;
        // the second range check shows no drift after the key is released.
        World.Run(1f);
        Assert.InRange(World.At(player).x, 0.9f, 1.1f);
        Keyboard.current.Release(Key.D);
        World.Run(0.5f);
        Assert.InRange(World.At(player).x, 0.9f, 1.1f);
    }
}
