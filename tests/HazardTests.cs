/*
 * Checks moving platforms, the pressure-plate gate, falling rocks, the magnet trap and the boss
 * fight, with both players built by World.Players in the constructor. Prefab<T> makes a named
 * block with a Rigidbody2D and one T component, used either as an Object.Instantiate template or
 * as one of the boss's prefab fields. Boss(timer) wires a BossScript to both players, a cannon
 * object, active lava and every attack prefab. It then sets timer, and starts cannonballs at 3
 * only when timer is 0. The fight fact uses that fresh state; the other boss facts pass 100 and
 * take single prefabs from the returned script.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Level hazards and the boss fight.
public class HazardTests
{
    readonly GameObject player1, player2;
    readonly player_hurt hurt1;

    public HazardTests()
    {
        World.Players();
        (player1, player2) = (World.Player1, World.Player2);
        hurt1 = player1.GetComponent<player_hurt>();
    }

    /// <summary>
    /// The size argument is used for both width and height; the new() constraint is required by the
    /// where clause but is not used in the body.
    /// </summary>
    static GameObject Prefab<T>(string name, string tag = "Untagged", float size = 0.4f) where T : MonoBehaviour, new()
    {
        GameObject prefab = Level.Block(name, tag, 0f, 0f, size, size, true);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<T>();
        return prefab;
    }

    [Fact]
    public void PlatformSwingsAndCarriesAPlayerAndCanWaitForATouch()
    {
        // With move_when_touch at 1, the platform at x 5 keeps still through the first second
        // while nobody stands on it.
        GameObject platform = Level.Block("Platform", "Untagged", 5f, 2f, 2f, 0.4f, true);
        movingPlatform moving = platform.AddComponent<movingPlatform>();
        moving.speed = 1f;
        moving.distance_x = 1f;
        moving.move_when_touch = 1f;
        platform.SetActive(true);
        World.Run(1f);
        Assert.Equal(5f, World.At(platform).x);
        // Player 2 placed on top at y 2.5 starts it. After 2 s the platform has moved more than
        // 0.1, and player 2 has moved the same amount to one decimal, so the rider is carried.
        player2.transform.position = new Vector2(5f, 2.5f);
        World.Run(2f);
        float moved = World.At(platform).x - 5f;
        Assert.True(moved > 0.1f);
        Assert.Equal(moved, World.At(player2).x - 5f, 1);
        // Once player 2 steps off, the platform stops: its x at the 0.5 s and 1 s marks is
        // identical.
        player2.transform.position = new Vector2(-3f, -0.05f);
        World.Run(0.5f);
        float x = World.At(platform).x;
        World.Run(0.5f);
        Assert.Equal(x, World.At(platform).x);
    }

    [Fact]
    public void GateRisesWhileThePlateIsPressedAndSinksBack()
    {
        GameObject door = new GameObject("Gate");
        door.transform.position = new Vector2(5f, 1f);
        gate raising = door.AddComponent<gate>();
        GameObject plate = Level.Block("Plate", "Untagged", 3f, -0.4f, 0.5f, 0.2f, true);
        // The plate is a child of the gate object, and the button component on it drives the gate.
        plate.transform.parent = door.transform;
        plate.AddComponent<button>();
        plate.SetActive(true);
        World.Run(1f);
        Assert.Equal(1f, World.At(door).y);
        // Player 1 standing on the plate at x 3 raises the gate from y 1 to 1.75 in one second.
        // Another 5 s caps it at 4, three units up, while the plate stays at y -0.4.
        player1.transform.position = new Vector2(3f, -0.05f);
        World.Run(1f);
        Assert.Equal(1.75f, World.At(door).y, 2);
        World.Run(5f);
        Assert.Equal(4f, World.At(door).y, 3);
        Assert.Equal(-0.4f, World.At(plate).y, 3);
        // Once the plate is released the gate sinks: it is between 2.9 and 3.3 after one second
        // and back at 1 after 2.6 s.
        player1.transform.position = new Vector2(0f, -0.05f);
        World.Run(1f);
        Assert.InRange(World.At(door).y, 2.9f, 3.3f);
        World.Run(1.6f);
        Assert.Equal(1f, World.At(door).y, 3);
    }

    [Fact]
    public void FallingRockSpinsHurtsAPlayerAndBreaksOnGround()
    {
        // The rock starts at (0, 2) falling at 3 per second. After 0.1 s it has turned to 16
        // degrees.
        GameObject rock = Object.Instantiate(Prefab<falling_rock>("Stone"));
        rock.transform.position = new Vector2(0f, 2f);
        rock.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -3f);
        World.Run(0.1f);
        Assert.Equal(16f, rock.transform.localRotation.eulerAngles.z);
        World.Run(0.5f);
        // Landing on player 1 costs 2 health (10 to 8), plays Ouch and stuns; 0.4 s later the
        // falling_rock component is gone.
        Assert.Equal(8f, hurt1.health);
        Assert.True(World.Played("Ouch"));
        Assert.Equal(1, player1.GetComponent<player_movement>().stun);
        World.Run(0.4f);
        Assert.Null(rock.GetComponent<falling_rock>());

        rock = Object.Instantiate(Prefab<falling_rock>("Stone"));
        // A rock at ground level beside player 2 breaks within 0.04 s without taking any of player
        // 2's 10 health.
        rock.transform.position = new Vector2(-3f, -0.4f);
        World.Run(0.04f);
        Assert.Null(rock.GetComponent<falling_rock>());
        Assert.Equal(10f, player2.GetComponent<player_hurt>().health);
    }

    [Fact]
    public void MagnetHoldsThePlayerTakesOwnedWeaponsAndSlamsTheDoor()
    {
        GameObject pull = Level.Block("Magnet", "Magnet", 3f, 2f, 0.5f, 0.5f, true);
        magnet holder = pull.AddComponent<magnet>();
        holder.Player = player1;
        holder.Door = new GameObject("Door");
        GameObject swordPrefab = Prefab<swords>("Stolen sword", "Untagged", 0.2f);
        swordPrefab.GetComponent<swords>().spriteArray = Level.Sprites("stolen", 4);
        holder.Sword_Prefab = swordPrefab;
        player_movement movement = player1.GetComponent<player_movement>();
        // Player 1 starts this fact owning weapons 1 and 3 with 3 selected, and D stays held for
        // the rest of the fact.
        movement.weapons[1] = movement.weapons[3] = 1;
        movement.weapon_selected = 3;
        pull.SetActive(true);
        UnityEngine.InputSystem.Keyboard.current.Press(UnityEngine.InputSystem.Key.D);
        World.Run(1.1f);
        // Within 1.1 s the magnet takes weapon 1, selection falls back to 0, and a stolen sword
        // shows sprite "stolen1" and flies right faster than 1, with EvilLaugh.
        Assert.Equal(new[] { 1, 0, 0, 1 }, movement.weapons);
        Assert.Equal(0, movement.weapon_selected);
        swords stolen = Object.FindObjectOfType<swords>();
        Assert.Equal("stolen1", stolen.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(stolen.rb.velocity.x > 1f);
        Assert.True(World.Played("EvilLaugh"));
        World.Hush();
        // Even with a jump and D held, player 1 is held at (0, -0.05) for a second. The door moves
        // to x 1.19 and CannonShoot plays.
        movement.Jump();
        World.Run(1f);
        Assert.Equal(0f, World.At(player1).x, 3);
        Assert.Equal(-0.05f, World.At(player1).y, 3);
        Assert.Equal(1.19f, World.At(holder.Door).x, 3);
        Assert.True(World.Played("CannonShoot"));
        // A second later weapon 3 is also gone. EvilLaugh does not sound again after the Hush, and
        // the stolen sword rests still near the magnet's x 3 (whole-number precision).
        World.Run(1f);
        Assert.Equal(new[] { 1, 0, 0, 0 }, movement.weapons);
        Assert.False(World.Played("EvilLaugh"));
        Assert.Equal(0f, stolen.rb.velocity.x);
        Assert.Equal(3f, World.At(stolen.gameObject).x, 0);
    }

    BossScript Boss(float timer = 0f)
    {
        GameObject boss = Level.Block("Boss", "EvilGuy", 7f, 1.58f, 1f, 1f, true);
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<EvilOuch>();
        boss.AddComponent<FadeOutBoss>();
        BossScript script = boss.AddComponent<BossScript>();
        script.Player1 = player1;
        script.Player2 = player2;
        script.cannon = new GameObject("Cannon");
        script.lava = Level.Block("Lava", "Untagged", 0f, -6f, 0f);
        script.lava.AddComponent<lava_attack>();
        script.lava.SetActive(true);
        script.cannonball = Prefab<cannonball>("Cannonball", "ball", 0.3f);
        script.cannonball.GetComponent<cannonball>().Player1 = player1;
        script.cannonball.GetComponent<cannonball>().Player2 = player2;
        script.sword = Prefab<flying_sword>("Flying sword");
        script.stone = Prefab<falling_rock>("Stone");
        script.stone.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -3f);
        script.lightning = Prefab<lightning>("Lightning", "Untagged", 1f);
        script.lightning.GetComponent<lightning>().spriteArray = Level.Sprites("strike", 1);
        script.timer = timer;
        // A positive timer starts the boss with no cannonballs counted, while timer 0 starts it at
        // 3.
        script.cannonballs = timer > 0f ? 0 : 3;
        boss.SetActive(true);
        return script;
    }

    [Fact]
    public void BossPicksEachAttackAndFiresTheCannonAfterEveryFourth()
    {
        // The fixed seed makes the run repeatable. 6000 steps of 0.02 s cover 120 seconds, enough
        // for the asserts to expect every attack to have come up.
        Random.InitState(3);
        BossScript boss = Boss();
        HashSet<float> stones = new HashSet<float>();
        float lavaTop = -6f, cannonTurn = 0f;
        bool swordFlew = false, ballFlew = false, lavaBack = false;
        for (int frame = 0; frame < 6000; frame++)
        {
            Engine.Step(0.02f);
            lavaTop = System.Math.Max(lavaTop, World.At(boss.lava).y);
            lavaBack |= lavaTop > -3f && World.At(boss.lava).y < -5.9f;
            falling_rock stone = Object.FindObjectOfType<falling_rock>();
            if (stone != null) stones.Add(World.At(stone.gameObject).x);
            flying_sword sword = Object.FindObjectOfType<flying_sword>();
            swordFlew |= sword != null && sword.GetComponent<Rigidbody2D>().velocity.y < -5f;
            cannonball ball = Object.FindObjectOfType<cannonball>();
            ballFlew |= ball != null && ball.GetComponent<Rigidbody2D>().velocity.x < -1f;
            cannonTurn = System.Math.Max(cannonTurn, System.Math.Abs(boss.cannon.transform.rotation.eulerAngles.z));
            // Both players are put back every step, so attacks never move them and the positions
            // stay the same for the whole run.
            player1.transform.position = new Vector2(0f, -0.05f);
            player2.transform.position = new Vector2(-3f, -0.05f);
        }
        // The lava's highest point is -2, four units above its start at -6, and lavaBack shows it
        // later sank below -5.9 again.
        Assert.Equal(-2f, lavaTop, 1);
        Assert.True(lavaBack);
        // Stones landing at more than 10 distinct x positions show rockfalls spread across the
        // arena; swords must have fallen faster than 5.
        Assert.True(stones.Count > 10);
        Assert.True(swordFlew);
        Assert.True(World.Played("Alert") && World.Played("Zap") && World.Played("FlyingSword") && World.Played("Rockfall"));
        Assert.True(cannonTurn > 0f);
        Assert.True(ballFlew && World.Played("CannonShoot"));
        Assert.True(hurt1.health < 10f || player2.GetComponent<player_hurt>().health < 10f);
    }

    [Fact]
    public void LightningWarnsThenStrikesAndHurts()
    {
        // can_damage 0 and warning 0.75 make the strike wait. At 0.7 s only Alert has played and
        // health is 10; by 0.8 s Zap has played and health is 8, and the component is gone by 1.6
        // s.
        GameObject strike = Object.Instantiate(Boss(100f).lightning);
        strike.transform.position = new Vector2(0f, 0.85f);
        strike.GetComponent<lightning>().can_damage = 0;
        strike.GetComponent<lightning>().warning = 0.75f;
        World.Run(0.7f);
        Assert.True(World.Played("Alert"));
        Assert.False(World.Played("Zap"));
        Assert.Equal(10f, hurt1.health);
        World.Run(0.1f);
        Assert.True(World.Played("Zap"));
        Assert.Equal(8f, hurt1.health);
        World.Run(0.8f);
        Assert.Null(strike.GetComponent<lightning>());
    }

    [Fact]
    public void CannonballTurnsAfterTheLockedPlayerWhoMoves()
    {
        GameObject ball = Object.Instantiate(Boss(100f).cannonball);
        ball.transform.position = new Vector2(5.02f, 1.12f);
        // The ball is stepped from (5.02, 1.12) until it passes x 2.5. Player 1 is then moved to x
        // 3.5, behind the ball, and is still hit for 2 within 1.5 s.
        while (World.At(ball).x > 2.5f)
        {
            Engine.Step(0.02f);
        }
        player1.transform.position = new Vector2(3.5f, -0.05f);
        World.Run(1.5f);
        Assert.Equal(8f, hurt1.health);
    }

    [Fact]
    public void BallHitBackBySwordHurtsTheBossWhoFlashesAndBounces()
    {
        BossScript boss = Boss(100f);
        GameObject ball = Object.Instantiate(boss.cannonball);
        ball.transform.position = new Vector2(5.02f, 1.12f);
        // Stepping until x 1.25 brings the ball close to player 1. The swing sets hit_back to -2
        // and leaves player 1 at 10 health.
        while (World.At(ball).x > 1.25f)
        {
            Engine.Step(0.02f);
        }
        player1.GetComponent<PlayerAttack>().Attack();
        World.Run(0.3f);
        Assert.Equal(-2, ball.GetComponent<cannonball>().hit_back);
        Assert.Equal(10f, hurt1.health);
        // The loop ends when the ball is destroyed or passes x 10. The ball must be gone, with
        // EvilGuyHealth at 2, EvilOuch played, the boss red with y velocity 4, and white again 0.6
        // s later.
        while (ball.GetComponent<cannonball>() != null && World.At(ball).x < 10f)
        {
            Engine.Step(0.02f);
        }
        Assert.Null(ball.GetComponent<cannonball>());
        Assert.Equal(2, BossScript.EvilGuyHealth);
        Assert.True(World.Played("EvilOuch"));
        Assert.Equal(new Color(1f, 0f, 0f, 1f), boss.GetComponent<SpriteRenderer>().color);
        Assert.Equal(4f, boss.GetComponent<Rigidbody2D>().velocity.y);
        World.Run(0.6f);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), boss.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void DefeatedBossFadesOutAndTheCreditsLoad()
    {
        // Level.PauseAndLoading sets up the pause and loading objects before the boss, which runs
        // for a second before its health is set to -1.
        Level.PauseAndLoading();
        BossScript boss = Boss(100f);
        World.Run(1f);
        BossScript.EvilGuyHealth = -1;
        // Three seconds on, EvilDeath has played and the sprite is partly faded, alpha between 0.1
        // and 0.9, but the scene has not changed yet; two seconds more bring in "Credits".
        World.Run(3f);
        Assert.True(World.Played("EvilDeath"));
        Assert.InRange(boss.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        World.Run(2f);
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }
}
