/*
 * Drives both players through keyboard input and direct calls, asserting walking, jumps, dashes,
 * weapon switching, sword, shield, flame and beam attacks, hits, respawns, potions, coins, chests
 * and the shop. The constructor keeps each player's player_movement and player_hurt. Tap presses a
 * key for one 0.02 s step, while Hold keeps it down for a given time. Target adds a calm enemy
 * with a chosen tag and health. Probe adds a respawn object wired to both players. Pedestal keeps
 * building shop stands until one shows the wanted item. Player 1 starts at x 0 and player 2 at x
 * -3.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

// What the players do, both built as level 1 joins them, on the ground.
public class PlayerTests
{
    readonly GameObject player1, player2;
    readonly player_movement move1, move2;
    readonly player_hurt hurt1, hurt2;

    public PlayerTests()
    {
        World.Players();
        (player1, player2) = (World.Player1, World.Player2);
        move1 = player1.GetComponent<player_movement>();
        move2 = player2.GetComponent<player_movement>();
        hurt1 = player1.GetComponent<player_hurt>();
        hurt2 = player2.GetComponent<player_hurt>();
    }

    static void Tap(Key key)
    {
        // The key is released only after the step, so the game sees it down for exactly one 0.02 s
        // frame.
        Keyboard.current.Press(key);
        Engine.Step(0.02f);
        Keyboard.current.Release(key);
    }

    static void Hold(Key key, float seconds)
    {
        Keyboard.current.Press(key);
        World.Run(seconds);
        Keyboard.current.Release(key);
    }

    GameObject Target(string tag, float x, int health = 10)
    {
        GameObject enemy = Level.Enemy(tag, x, -0.05f, player1, player2);
        // The tag is set again on the returned object, and range 0 keeps the enemy from chasing,
        // so it stays where it is placed.
        enemy.tag = tag;
        enemy.GetComponent<enemy_damage>().health = health;
        enemy.GetComponent<enemy_agro>().range = 0;
        enemy.SetActive(true);
        return enemy;
    }

    [Fact]
    public void PlayersWalkFacingTheirWayAndAWallBlocksThem()
    {
        // Half a second on A moves player 1 to x -0.5, about one unit per second, and turns his
        // scale to -1. The arrow keys move player 2 from -3 to -2.5 the same way.
        Hold(Key.A, 0.5f);
        Assert.Equal(-0.5f, World.At(player1).x, 1);
        Assert.Equal(-1f, player1.transform.localScale.x);
        Hold(Key.RightArrow, 0.5f);
        Assert.Equal(-2.5f, World.At(player2).x, 1);
        Assert.Equal(1f, player2.transform.localScale.x);
        Hold(Key.LeftArrow, 0.1f);
        Assert.Equal(-1f, player2.transform.localScale.x);

        Level.Block("Wall", "ground", 1.5f, 1f, 1f, 3f).SetActive(true);
        // Two seconds of D from x -0.5 would reach about 1.5, but the wall stops player 1 between
        // 0.7 and 0.8, still facing right.
        Hold(Key.D, 2f);
        Assert.InRange(World.At(player1).x, 0.7f, 0.8f);
        Assert.Equal(1f, player1.transform.localScale.x);
    }

    [Fact]
    public void JumpsNeedGroundBelowUnlessTheCheatIsOn()
    {
        Rigidbody2D body1 = player1.GetComponent<Rigidbody2D>();
        // On the ground W gives y velocity 22 and plays Jump; UpArrow does the same for player 2.
        Tap(Key.W);
        Assert.Equal(22f, body1.velocity.y);
        Assert.True(World.Played("Jump"));
        Tap(Key.UpArrow);
        Assert.Equal(22f, player2.GetComponent<Rigidbody2D>().velocity.y);

        // After 0.2 s in the air, with velocity zeroed, neither W nor Jump() gives lift. P turns
        // the cheat on, after which both Jump() and W give 22 in mid-air.
        World.Run(0.2f);
        body1.velocity = Vector2.zero;
        Tap(Key.W);
        move1.Jump();
        Assert.Equal(0f, body1.velocity.y);
        Tap(Key.P);
        move1.Jump();
        Assert.Equal(22f, body1.velocity.y);
        body1.velocity = Vector2.zero;
        Tap(Key.W);
        Assert.Equal(22f, body1.velocity.y);
    }

    [Fact]
    public void DashNeedsWeaponOneAndADirectionThenWaitsForTheCoolDown()
    {
        Rigidbody2D body1 = player1.GetComponent<Rigidbody2D>();
        // D stays held. With weapon 0, Shift leaves the walking velocity of 1; with weapon 1 it
        // dashes to 6, and the dash is over 0.3 s later.
        Keyboard.current.Press(Key.D);
        Tap(Key.LeftShift);
        Assert.Equal(1f, body1.velocity.x);
        move1.weapon_selected = 1;
        Tap(Key.LeftShift);
        Assert.Equal(6f, body1.velocity.x);
        World.Run(0.3f);
        Assert.Equal(1f, body1.velocity.x);
        // A Shift right after the dash has no effect, but one 1 s later works again, so the
        // cool-down ends between 0.3 s and 1.3 s after a dash.
        Tap(Key.LeftShift);
        Assert.Equal(1f, body1.velocity.x);
        World.Run(1f);
        Tap(Key.LeftShift);
        Assert.Equal(6f, body1.velocity.x);
        // With no direction held Shift gives x 0. Player 2 dashes with RightShift while LeftArrow
        // is held, to -6.
        Keyboard.current.Release(Key.D);
        World.Run(0.3f);
        Tap(Key.LeftShift);
        Assert.Equal(0f, body1.velocity.x);

        move2.weapon_selected = 1;
        Keyboard.current.Press(Key.LeftArrow);
        Tap(Key.RightShift);
        Assert.Equal(-6f, player2.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void WeaponSwitchStepsToTheNextUnlockedWeaponAtMostTwiceASecond()
    {
        move1.weapons[2] = 1;
        // With weapon 2 unlocked, ChangingWeapon skips locked weapon 1 and goes from 0 to 2
        // ("flame"). An immediate second call is ignored, and after 0.6 s it wraps back to 0
        // ("basic").
        move1.ChangingWeapon();
        Assert.Equal(2, move1.weapon_selected);
        Assert.Equal("flame", move1.WeaponText.text);
        move1.ChangingWeapon();
        Assert.Equal(2, move1.weapon_selected);
        World.Run(0.6f);
        move1.ChangingWeapon();
        Assert.Equal("basic", move1.WeaponText.text);

        // Player 2's list is reached through static2.weapons2. One 0.02 s press of K steps to
        // weapon 3 ("beam"). Holding K 0.4 s more does not step again, and the next press, about
        // 0.42 s after the first, goes back to "basic".
        static2.weapons2[3] = 1;
        Hold(Key.K, 0.02f);
        Assert.Equal("beam", move2.WeaponText.text);
        Hold(Key.K, 0.4f);
        Assert.Equal("beam", move2.WeaponText.text);
        Hold(Key.K, 0.2f);
        Assert.Equal("basic", move2.WeaponText.text);

        Tap(Key.I);
        Assert.Equal(new[] { 1, 1, 1, 1 }, move1.weapons);
        Tap(Key.I);
        Assert.Equal(new[] { 1, 0, 1, 0 }, move1.weapons);
        Assert.Same(static1.weapons1, move1.weapons);
    }

    [Fact]
    public void SwordHitsAnEnemyOnceDuringItsHitReactionAndShowsTheSlash()
    {
        GameObject enemy = Target("Enemy", 1f);
        PlayerAttack attack = player1.GetComponent<PlayerAttack>();
        Transform slashing = Object.FindObjectOfType<slash>().transform;
        Assert.False(attack.Sword.enabled);
        // Before any attack the slash sits at y -100.05, and after the hit it is at the player's
        // height, -0.05.
        Assert.Equal(-100.05f, slashing.position.y, 2);
        attack.Attack();
        // The swing enables Sword, takes the enemy from 10 to 8, knocks it right and plays
        // EnemyHit.
        World.Run(0.2f);
        Assert.True(attack.Sword.enabled);
        Assert.Equal(8, enemy.GetComponent<enemy_damage>().health);
        Assert.True(enemy.GetComponent<Rigidbody2D>().velocity.x > 0f);
        Assert.True(World.Played("EnemyHit"));
        // Moving the enemy out and back during the same swing does not hit it again: health stays
        // at 8.
        enemy.transform.position = new Vector2(30f, -0.05f);
        Engine.Step(0.02f);
        enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        enemy.transform.position = new Vector2(1f, -0.05f);
        World.Run(0.06f);
        Assert.Equal(8, enemy.GetComponent<enemy_damage>().health);
        Assert.Equal(-0.05f, slashing.position.y, 2);

        World.Run(1.5f);
        // Weapon 2 shows sprite "sword2". A swing after the 1.5 s wait takes 4 (8 to 4), twice the
        // basic sword's 2.
        move1.weapon_selected = 2;
        World.Run(0.02f);
        Assert.Equal("sword2", attack.Sword2.GetComponent<SpriteRenderer>().sprite.name);
        enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        enemy.transform.position = new Vector2(1f, -0.05f);
        attack.Attack();
        World.Run(0.4f);
        Assert.Equal(4, enemy.GetComponent<enemy_damage>().health);

        // L starts player 2's attack.
        Tap(Key.L);
        Assert.True(player2.GetComponent<PlayerAttack>().attacking);
    }

    [Fact]
    public void ShieldTakesHitsFromBehindOnlyAndABallIsSentBack()
    {
        GameObject shield = Target("shield", 1f);
        // Facing left, scale -1, the shield enemy blocks: health stays 10 and ShieldHit plays.
        // Turned to scale 1, the next swing, a second later, takes it to 8.
        shield.transform.localScale = new Vector3(-1f, 1f, 1f);
        PlayerAttack attack = player1.GetComponent<PlayerAttack>();
        attack.Attack();
        World.Run(0.3f);
        Assert.Equal(10, shield.GetComponent<enemy_damage>().health);
        Assert.True(World.Played("ShieldHit"));
        shield.transform.localScale = new Vector3(1f, 1f, 1f);
        World.Run(1f);
        attack.Attack();
        World.Run(0.3f);
        Assert.Equal(8, shield.GetComponent<enemy_damage>().health);

        GameObject ball = Level.Block("Ball", "ball", 1f, 1.5f, 0.3f, 0.3f, true);
        ball.AddComponent<Rigidbody2D>();
        cannonball shot = ball.AddComponent<cannonball>();
        shot.Player1 = player1;
        shot.Player2 = player2;
        ball.SetActive(true);
        // A cannonball placed at (0.6, 0), in front of player 1, is struck by the swing and gets
        // hit_back -2.
        ball.transform.position = new Vector2(0.6f, 0f);
        World.Run(1f);
        attack.Attack();
        World.Run(0.3f);
        Assert.Equal(-2, shot.hit_back);
    }

    [Fact]
    public void FlameSwordMeltsIce()
    {
        GameObject block = Level.Block("Ice", "Ice", 0.9f, 0f, 0.5f, 0.5f);
        ice frozen = block.AddComponent<ice>();
        block.SetActive(true);
        // With weapon 1 the swing does not start melting, 0. Weapon 2, the flame sword, sets
        // melting between 90 and 99 within 0.4 s, and the block then sinks 0.05 in 0.2 s.
        move1.weapon_selected = 1;
        player1.GetComponent<PlayerAttack>().Attack();
        World.Run(0.3f);
        Assert.Equal(0, frozen.melting);
        move1.weapon_selected = 2;
        World.Run(1f);
        player1.GetComponent<PlayerAttack>().Attack();
        World.Run(0.4f);
        Assert.InRange(frozen.melting, 90, 99);
        float y = World.At(block).y;
        World.Run(0.2f);
        Assert.Equal(y - 0.05f, World.At(block).y, 3);
    }

    [Fact]
    public void BeamFliesTheWayThePlayerFacesHurtsAndEnds()
    {
        GameObject enemy = Target("Enemy", 1.6f);
        // Weapon 3 fires a beam in direction 1 with x scale 0.1 at 0.2 s. It takes the enemy at x
        // 1.6 from 10 to 8 by 0.6 s and is gone by 0.8 s.
        move1.weapon_selected = 3;
        player1.GetComponent<PlayerAttack>().Attack();
        World.Run(0.2f);
        beam shot = Object.FindObjectOfType<beam>();
        Assert.Equal(1f, shot.direction);
        Assert.Equal(0.1f, shot.transform.localScale.x, 3);
        World.Run(0.4f);
        Assert.Equal(8, enemy.GetComponent<enemy_damage>().health);
        World.Run(0.2f);
        Assert.Null(Object.FindObjectOfType<beam>());

        // Setting player 1's scale to -1 makes the next beam appear left of x 0.
        player1.transform.localScale = new Vector3(-1f, 1f, 1f);
        World.Run(1f);
        player1.GetComponent<PlayerAttack>().Attack();
        World.Run(0.3f);
        shot = Object.FindObjectOfType<beam>();
        Assert.True(World.At(shot.gameObject).x < 0f);
    }

    [Fact]
    public void HitTurnsThePlayerRedStunsAndKeepsHitsOffForASecond()
    {
        // The bar object is kept inactive while Player and Black are assigned, then activated with
        // its fields set.
        GameObject healthBar = new GameObject("Health bar");
        healthBar.SetActive(false);
        HealthBar bar = healthBar.AddComponent<HealthBar>();
        bar.Player = player1;
        bar.Black = new GameObject("Border");
        healthBar.SetActive(true);

        GameObject enemy = Target("Enemy", 3f);
        enemy.GetComponent<enemy_damage>().damage = 3;
        // A touch from the damage 3 enemy leaves player 1 at 7, stunned and red. The bar's x is
        // -1.1 × 2.5 × 0.3 = -0.825, where 0.3 is the 3 of 10 health lost.
        enemy.transform.position = new Vector2(0.3f, -0.05f);
        World.Run(0.1f);
        Assert.Equal(7f, hurt1.health);
        Assert.Equal(1, move1.stun);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), player1.GetComponent<SpriteRenderer>().color);
        Assert.Equal(-1.1f * 2.5f * 0.3f, World.At(healthBar).x, 3);
        // Retouching 0.1 s later costs nothing. By 0.6 s after the hit the stun is 0 and the
        // colour is white.
        enemy.transform.position = new Vector2(3f, -0.05f);
        World.Run(0.1f);
        enemy.transform.position = player1.transform.position;
        World.Run(0.1f);
        Assert.Equal(7f, hurt1.health);
        World.Run(0.4f);
        Assert.Equal(0, move1.stun);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), player1.GetComponent<SpriteRenderer>().color);
        World.Run(0.5f);
        // About 1.3 s after the first hit, a fresh touch costs 3 again, 7 to 4.
        enemy.transform.position = new Vector2(30f, -0.05f);
        World.Run(0.1f);
        enemy.transform.position = player1.transform.position;
        World.Run(0.1f);
        Assert.Equal(4f, hurt1.health);

        // O sets health to 1000000, and a second O sets it to 10.
        Tap(Key.O);
        Assert.Equal(1000000f, hurt1.health);
        Tap(Key.O);
        Assert.Equal(10f, hurt1.health);
        // With player 2 at y -7 and player 1's health set to 0, 0.1 s later both have 0 health and
        // both are at y -5.
        player2.transform.position = new Vector2(-3f, -7f);
        hurt1.health = 0f;
        World.Run(0.1f);
        Assert.Equal(0f, hurt2.health);
        Assert.Equal(-5f, World.At(player2).y);
        Assert.Equal(-5f, World.At(player1).y);
    }

    void Probe()
    {
        GameObject probe = Level.Block("Respawn", "Untagged", 0f, 5f, 0.2f, 0.2f, true);
        respawn spawner = probe.AddComponent<respawn>();
        spawner.Player = player1;
        spawner.Player2 = player2;
        probe.SetActive(true);
    }

    [Fact]
    public void DeadPlayerRespawnsBesideThePartnerTenSecondsLater()
    {
        Probe();
        // Death plays and the body goes to y -5. It is still dead with no Respawn sound at 9.9 s,
        // and by 10.1 s has health 1 and Respawn.
        hurt1.health = 0f;
        World.Run(0.1f);
        Assert.True(World.Played("Death"));
        Assert.Equal(-5f, World.At(player1).y);
        World.Run(9.8f);
        Assert.Equal(0f, hurt1.health);
        Assert.False(World.Played("Respawn"));
        World.Run(0.2f);
        Assert.Equal(1f, hurt1.health);
        Assert.True(World.Played("Respawn"));
        // The respawn spot is x -3.5, half a unit left of partner player 2 at -3, at y 0.05.
        Assert.Equal(-3.5f, World.At(player1).x, 2);
        Assert.Equal(0.05f, World.At(player1).y, 2);
    }

    [Fact]
    public void DeadPlayerBlockedByGroundRespawnsOnThePartnersOtherSide()
    {
        Probe();
        // The wall at x 2.5 is on the dead player's side of the partner at x 3, so the respawn
        // goes to x 3.5 instead. The loop checks this for each player in turn.
        GameObject wall = Level.Block("Wall", "ground", 2.5f, 0.05f, 0.6f, 0.6f);
        wall.SetActive(true);
        foreach ((GameObject dead, GameObject partner, player_hurt hurt) in new[] { (player1, player2, hurt1), (player2, player1, hurt2) })
        {
            partner.transform.position = new Vector2(3f, -0.05f);
            dead.transform.position = new Vector2(-3f, -0.05f);
            World.Run(0.1f);
            hurt.health = 0f;
            World.Run(9.8f);
            Assert.Equal(0f, hurt.health);
            // Hush before the last 0.4 s shows that respawning does not replay Death.
            World.Hush();
            World.Run(0.4f);
            Assert.Equal(1f, hurt.health);
            Assert.False(World.Played("Death"));
            Assert.Equal(3.5f, World.At(dead).x, 2);
        }
    }

    [Fact]
    public void PotionsRefillHealthUnlessFullOrUsedUp()
    {
        static1 stock = player1.GetComponent<static1>();
        // At full health UsePotion does nothing and potions stays 2. At 3 health one potion
        // refills to 10, leaving 1, and plays Potion.
        static1.potions = 2;
        stock.UsePotion();
        Assert.Equal(2, static1.potions);
        hurt1.health = 3f;
        stock.UsePotion();
        Assert.Equal(10f, hurt1.health);
        Assert.Equal(1, static1.potions);
        Assert.True(World.Played("Potion"));
        hurt1.health = 3f;
        // A use 5 s later is ignored, with health still 3, while one at 6.1 s refills. The
        // displayed count reads "1".
        World.Run(5f);
        stock.UsePotion();
        Assert.Equal(3f, hurt1.health);
        World.Run(1.1f);
        Assert.Equal("1", stock.PotionText.text);
        stock.UsePotion();
        Assert.Equal(10f, hurt1.health);

        // The stock is 0 by now, so RightCtrl leaves player 2 at 4; with one potion it refills to
        // 10 and uses it up.
        hurt2.health = 4f;
        Tap(Key.RightCtrl);
        Assert.Equal(4f, hurt2.health);
        static1.potions = 1;
        Tap(Key.RightCtrl);
        Assert.Equal(10f, hurt2.health);
        Assert.Equal(0, static1.potions);
    }

    [Fact]
    public void CoinsAddToTheSharedTotalAndCollectiblesToTheScore()
    {
        GameObject coin = Level.Block("Coin", "Coin", 0.2f, 0f, 0.4f, 0.4f, true);
        coin.SetActive(true);
        // One coin touches player 1 and the other player 2 at x -3, and both add to the one shared
        // total of 2. The collected coin loses its collider.
        Level.Block("Coin", "Coin", -3f, 0f, 0.4f, 0.4f, true).SetActive(true);
        World.Run(0.1f);
        Assert.Equal(2, static1.coins);
        Assert.Equal("2", player1.GetComponent<coin_collect>().CoinCountText.text);
        Assert.True(World.Played("Coin"));
        Assert.Null(coin.GetComponent<Collider2D>());

        // A "Collectible" block raises Score.coincount to 1 without touching the coin total.
        Score score = player1.AddComponent<Score>();
        Level.Block("Gem", "Collectible", 0f, 0f, 0.4f, 0.4f, true).SetActive(true);
        World.Run(0.1f);
        Assert.Equal(1, score.coincount);
        Assert.Equal(2, static1.coins);
    }

    [Fact]
    public void ChestOpensForAPressInsideItsTrigger()
    {
        GameObject chest = Level.Block("Chest", "Untagged", 0.3f, 0f, 0.5f, 0.5f, true);
        Interactable box = chest.AddComponent<Interactable>();
        box.Player = player1;
        chest.SetActive(true);
        // Standing inside the chest's trigger does nothing by itself; open() adds 20 coins, plays
        // Chest and removes the Interactable.
        World.Run(0.5f);
        Assert.Equal(0, static1.coins);
        box.open();
        World.Run(0.1f);
        Assert.Equal(20, static1.coins);
        Assert.True(World.Played("Chest"));
        Assert.Null(Object.FindObjectOfType<Interactable>());

        chest = Level.Block("Chest", "Untagged", -3f, 0f, 0.5f, 0.5f, true);
        chest.AddComponent<Interactable>().Player = player1;
        chest.SetActive(true);
        World.Run(0.2f);
        // A chest at player 2's x -3 opens with a DownArrow press and adds another 20, for 40.
        Hold(Key.DownArrow, 0.1f);
        Assert.Equal(40, static1.coins);
    }

    static buy_thing Pedestal(int item, float x)
    {
        while (true)
        {
            // Each attempt builds a new stand, steps once and reads the sprite name. A stand
            // showing another item is destroyed and the loop tries again. The matching stand's
            // cost text must equal static1.Costs[item].
            GameObject stand = Level.Block("Pedestal", "Untagged", x, 0f, 0.5f, 0.5f, true);
            buy_thing thing = stand.AddComponent<buy_thing>();
            thing.spriteArray = Level.Sprites("item", 6);
            thing.CostText = Level.Text("Cost");
            stand.SetActive(true);
            Engine.Step(0.02f);
            if (stand.GetComponent<SpriteRenderer>().sprite.name == "item" + item)
            {
                Assert.Equal(static1.Costs[item].ToString(), thing.CostText.text);
                return thing;
            }
            Object.Destroy(stand);
        }
    }

    [Fact]
    public void ShopSellsWeaponsPotionsAndHealthForEnoughCoins()
    {
        buy_thing weapon = Pedestal(2, 0.3f);
        // 99 coins are not enough for item 2, but 100 are. The buy unlocks weapon 2, empties the
        // coins, plays "buy" and removes the buy_thing component.
        static1.coins = 99;
        weapon.open();
        World.Run(0.1f);
        Assert.Equal(0, move1.weapons[2]);
        static1.coins = 100;
        weapon.open();
        World.Run(0.1f);
        Assert.Equal(1, move1.weapons[2]);
        Assert.Equal(0, static1.coins);
        Assert.True(World.Played("buy"));
        Assert.Null(weapon.GetComponent<buy_thing>());

        // Item 5 bought by player 2 with DownArrow costs 50 (60 to 10). It raises max health and
        // health to 11 and then shows a new price of 55.
        buy_thing health = Pedestal(5, -3f);
        static1.coins = 60;
        Hold(Key.DownArrow, 0.1f);
        Assert.Equal(11f, hurt2.maxhealth);
        Assert.Equal(11f, hurt2.health);
        Assert.Equal(10, static1.coins);
        Assert.Equal("55", health.CostText.text);

        buy_thing potion = Pedestal(4, 0.3f);
        // The potion, item 4, costs 20 (25 to 5) and adds one potion, and its buy_thing stays in
        // place.
        static1.coins = 25;
        potion.open();
        World.Run(0.1f);
        Assert.Equal(1, static1.potions);
        Assert.Equal(5, static1.coins);
        Assert.NotNull(potion.GetComponent<buy_thing>());
    }
}
