/*
 * Checks enemy targeting, the damage traded on contact, and how each enemy type moves. The
 * constructor calls World.Players and keeps both players and player 1's player_hurt, so facts can
 * read health after a touch. Each fact places an enemy through Level.Enemy with both players
 * passed in. It adjusts components before SetActive, then advances time with World.Run or single
 * 0.02 s Engine.Step calls. Asserts cover velocities, sprite names, colours, health and sounds.
 */
using UnityEngine;
using Xunit;

// Enemies, each joined with both players, enemy_agro and enemy_damage.
public class EnemyTests
{
    readonly GameObject player1, player2;
    readonly player_hurt hurt1;

    public EnemyTests()
    {
        World.Players();
        (player1, player2) = (World.Player1, World.Player2);
        hurt1 = player1.GetComponent<player_hurt>();
    }

    /// <summary>
    /// Enemies default to y -0.05, the height the facts also give the players, so an enemy and a
    /// player standing on the ground line up.
    /// </summary>
    GameObject Enemy(float x, float y = -0.05f) => Level.Enemy("Enemy", x, y, player1, player2);

    /// <summary>
    /// Moves the object out to (50, 50) for one 0.02 s step, then back to the given spot for
    /// another. This ends any contact in progress and starts a fresh one, so a fact can check
    /// whether a new touch deals damage.
    /// </summary>
    static void Away(GameObject obj, Vector2 back)
    {
        obj.transform.position = new Vector2(50f, 50f);
        Engine.Step(0.02f);
        obj.transform.position = back;
        Engine.Step(0.02f);
    }

    [Fact]
    public void EnemyTargetsTheNearerPlayerAfterItsDelayIgnoringFallenOnes()
    {
        // With the enemy at x 2, player 1 is nearer than player 2, so it is chosen and agro
        // becomes 1 within 0.1 s.
        GameObject enemy = Enemy(2f);
        enemy.SetActive(true);
        enemy_agro agro = enemy.GetComponent<enemy_agro>();
        World.Run(0.1f);
        Assert.Same(player1, agro.Player);
        Assert.Equal(1, agro.agro);
        // Player 2 at x 2.9 is now nearer, but the target is still player 1 half a second later
        // and switches only by 1.1 s. A player dropped to y -6 is passed over in the very next
        // step.
        player2.transform.position = new Vector2(2.9f, -0.05f);
        World.Run(0.5f);
        Assert.Same(player1, agro.Player);
        World.Run(0.6f);
        Assert.Same(player2, agro.Player);
        player2.transform.position = new Vector2(2.9f, -6f);
        Engine.Step(0.02f);
        Assert.Same(player1, agro.Player);
        // With player 1 moved out to x 7.1 and player 2 still fallen, no player qualifies and agro
        // drops to 0 within one step.
        player1.transform.position = new Vector2(7.1f, -0.05f);
        Engine.Step(0.02f);
        Assert.Equal(0, agro.agro);
    }

    [Fact]
    public void HitEnemyFlashesRedIsKnockedBackAndDiesHalfASecondAfterZero()
    {
        GameObject enemy = Enemy(3f);
        enemy_damage damage = enemy.GetComponent<enemy_damage>();
        damage.damage = 2;
        enemy.SetActive(true);
        // Knockback(-1) together with ouch set gives, in one step, x velocity -1.5, a pure red
        // tint and the EnemyHit sound.
        damage.Knockback(-1);
        damage.ouch = 1;
        Engine.Step(0.02f);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), enemy.GetComponent<SpriteRenderer>().color);
        Assert.Equal(-1.5f, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(World.Played("EnemyHit"));
        // Velocity is cleared so the knockback does not carry the enemy away. The first touch,
        // made while the enemy is still red, leaves player 1 at 10 health; by 0.5 s later the tint
        // is back to white.
        enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Away(enemy, new Vector2(0.3f, -0.05f));
        Assert.Equal(10f, hurt1.health);
        World.Run(0.5f);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), enemy.GetComponent<SpriteRenderer>().color);

        // Once white again, a touch costs the damage of 2 (10 to 8), plays Ouch, gives player 1 x
        // velocity -2 and sets stun to 1. An immediate second touch changes nothing.
        Away(enemy, new Vector2(0.3f, -0.05f));
        Assert.Equal(8f, hurt1.health);
        Assert.True(World.Played("Ouch"));
        Assert.Equal(-2f, player1.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, player1.GetComponent<player_movement>().stun);
        Away(enemy, player1.transform.position);
        Assert.Equal(8f, hurt1.health);

        // At health 0 the enemy_damage component is still present after 0.46 s and gone by 0.52 s,
        // so removal comes about half a second after zero.
        damage.health = 0;
        World.Run(0.46f);
        Assert.NotNull(enemy.GetComponent<enemy_damage>());
        World.Run(0.06f);
        Assert.Null(enemy.GetComponent<enemy_damage>());
    }

    [Fact]
    public void SlimePacesWhenCalmAndLeapsEveryTwoSecondsWhenNotHurt()
    {
        GameObject enemy = Enemy(3f);
        Slime slime = enemy.AddComponent<Slime>();
        // Range 0 keeps the slime calm. It paces at x velocity 0.75 after 1 s and -0.75 after 2.1
        // s, so it turns somewhere in between.
        enemy.GetComponent<enemy_agro>().range = 0;
        enemy.SetActive(true);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        World.Run(1f);
        Assert.Equal(0.75f, body.velocity.x);
        World.Run(1.1f);
        Assert.Equal(-0.75f, body.velocity.x);

        enemy.transform.position = new Vector2(3f, -0.05f);
        body.velocity = Vector2.zero;
        // With range 10 the next step is a leap: y velocity 5 and x velocity 0.75 × -3 × 1.5 =
        // -3.375, compared to one decimal.
        enemy.GetComponent<enemy_agro>().range = 10;
        Engine.Step(0.02f);
        Assert.Equal(5f, body.velocity.y);
        Assert.Equal(0.75f * -3f * 1.5f, body.velocity.x, 1);
        body.velocity = Vector2.zero;
        World.Run(1.9f);
        // Ouch is set at 1.9 s after the leap, and no leap has happened by 2.3 s; once the hurt
        // state passes, a leap shows up by 2.6 s.
        enemy.GetComponent<enemy_damage>().ouch = 1;
        World.Run(0.4f);
        Assert.Equal(0f, body.velocity.y);
        World.Run(0.3f);
        Assert.Equal(5f, body.velocity.y);
    }

    [Fact]
    public void BatTurnsUprightFlapsChasesAndDivesOnceAggressive()
    {
        // The bat starts at (3, 2). The first step gives x velocity -0.6 with no vertical motion;
        // over 0.8 s its sprite frame changes while its z rotation stays 0.
        GameObject enemy = Enemy(3f, 2f);
        enemy.AddComponent<bat>().spriteArray = Level.Sprites("bat", 4);
        enemy.SetActive(true);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        Engine.Step(0.02f);
        Assert.Equal(-0.6f, body.velocity.x, 3);
        Assert.Equal(0f, body.velocity.y);
        World.Run(0.3f);
        string frame = enemy.GetComponent<SpriteRenderer>().sprite.name;
        World.Run(0.8f);
        Assert.NotEqual(frame, enemy.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0f, enemy.transform.localRotation.eulerAngles.z);
        // After range is set to 0 and the bat is placed at (0.5, 1), near and above player 1, the
        // next step sets y velocity -1.2.
        enemy.GetComponent<enemy_agro>().range = 0;
        enemy.transform.position = new Vector2(0.5f, 1f);
        Engine.Step(0.02f);
        Assert.Equal(-1.2f, body.velocity.y, 3);
    }

    [Fact]
    public void SkeletonWalksTowardTheTargetOnlyWithGroundAhead()
    {
        GameObject enemy = Enemy(3f, 5f);
        enemy.AddComponent<skeleton>();
        // The forward_walk probe sits 0.3 ahead of the skeleton and lets it walk only where it
        // finds ground; at y 5 there is none.
        Level.Feet<forward_walk>(enemy, 0.3f).SetActive(true);
        enemy.SetActive(true);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        // The first 0.04 s lets it fall, and velocity is then zeroed so the 0.2 s check reads only
        // what the skeleton sets itself: x 0.
        World.Run(0.04f);
        body.velocity = Vector2.zero;
        World.Run(0.2f);
        Assert.Equal(0f, body.velocity.x);
        // Back on the ground at x 3, it walks toward player 1 at x velocity -1 and flips its scale
        // to -1. Setting ouch stops the walk.
        enemy.transform.position = new Vector2(3f, -0.05f);
        World.Run(0.04f);
        Assert.Equal(-1f, body.velocity.x);
        Assert.Equal(-1f, enemy.transform.localScale.x);
        enemy.GetComponent<enemy_damage>().ouch = 1;
        body.velocity = Vector2.zero;
        World.Run(0.1f);
        Assert.Equal(0f, body.velocity.x);
    }

    [Fact]
    public void DarkKnightFiresArrowsAndBacksAwayOnlyWithGroundBehind()
    {
        // Damage 3 is set on the knight's enemy_damage, and the arrow later takes exactly 3 (10 to
        // 7) from player 1.
        GameObject enemy = Enemy(3f);
        enemy.GetComponent<enemy_damage>().damage = 3;
        dark_knight knight = enemy.AddComponent<dark_knight>();
        GameObject arrowPrefab = Level.Block("Arrow", "Untagged", 0f, 0f, 0.3f, 0.1f, true);
        arrowPrefab.AddComponent<arrow>();
        knight.Arrow = arrowPrefab;
        Level.Feet<back_walk>(enemy, 0.3f).SetActive(true);
        enemy.SetActive(true);
        // By 4.02 s the knight faces left (scale -1) and an arrow exists flying in direction -1.
        // By 0.6 s later it has hit player 1, pushed him to x velocity -2 and been removed.
        World.Run(4.02f);
        Assert.Equal(-1f, enemy.transform.localScale.x);
        arrow shot = Object.FindObjectOfType<arrow>();
        Assert.Equal(-1f, shot.direction);
        World.Run(0.6f);
        Assert.Equal(7f, hurt1.health);
        Assert.Equal(-2f, player1.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Null(Object.FindObjectOfType<arrow>());

        GameObject copy = Object.Instantiate(arrowPrefab);
        // A block tagged "Sword" at the copy's position removes the copy's arrow component within
        // 0.04 s.
        Level.Block("Blade", "Sword", 10f, 0f, 0.5f, 0.5f, true).SetActive(true);
        copy.transform.position = new Vector2(10f, 0f);
        World.Run(0.04f);
        Assert.Null(copy.GetComponent<arrow>());

        // Player 1 at x 2.3 is close, so the knight backs away at x velocity 0.5. The same setup
        // lifted to y 5 has no ground behind it, and x stays 0.
        player1.transform.position = new Vector2(2.3f, -0.05f);
        player1.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        World.Run(0.04f);
        Assert.Equal(0.5f, enemy.GetComponent<Rigidbody2D>().velocity.x);
        enemy.transform.position = new Vector2(3f, 5f);
        player1.transform.position = new Vector2(2.3f, 5f);
        enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        World.Run(0.04f);
        Assert.Equal(0f, enemy.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void MimicWakesWithinOneUnitAndHopsWithItsJumpSprite()
    {
        GameObject enemy = Enemy(3f);
        // The collider is made solid rather than a trigger before the mimic is added; it stays
        // still through half a second with player 1 farther away.
        enemy.GetComponent<Collider2D>().isTrigger = false;
        enemy.AddComponent<mimic>().spriteArray = Level.Sprites("mimic", 2);
        enemy.SetActive(true);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        World.Run(0.5f);
        Assert.Equal(0f, body.velocity.y);
        // Player 1 at x 2.2 is 0.8 from the mimic, inside one unit. The next step makes it hop
        // with y 2, x -1.2 and sprite "mimic1"; 0.3 s later the sprite is back to "mimic0".
        player1.transform.position = new Vector2(2.2f, -0.05f);
        Engine.Step(0.02f);
        Assert.Equal(2f, body.velocity.y);
        Assert.Equal(-1.2f, body.velocity.x, 3);
        Assert.Equal("mimic1", enemy.GetComponent<SpriteRenderer>().sprite.name);
        body.velocity = Vector2.zero;
        World.Run(0.3f);
        Assert.Equal("mimic0", enemy.GetComponent<SpriteRenderer>().sprite.name);
    }
}
