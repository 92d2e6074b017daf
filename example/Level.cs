using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Plays the scene's part: builds level 1's objects and joins their fields as the scene does.
/// An object is built inactive and woken once its fields are set, as a loaded scene is.
/// </summary>
public static class Level
{
    public static readonly string[] SoundNames = { "Alert", "CannonShoot", "Checkpoint", "Chest", "Coin", "Death", "EnemyHit", "EvilDeath", "EvilLaugh", "EvilOuch", "FlyingSword", "Jump", "Ouch", "Potion", "Respawn", "Rockfall", "ShieldHit", "Zap", "buy" };

    /// <summary>An inactive object with a sprite and, where w is not 0, a box collider of w by h.</summary>
    public static GameObject Block(string name, string tag, float x, float y, float w = 1f, float h = 1f, bool trigger = false)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.SetActive(false);
        obj.transform.position = new Vector2(x, y);
        obj.AddComponent<SpriteRenderer>();
        if (w != 0f)
        {
            Collider2D box = obj.AddComponent<Collider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
        }
        return obj;
    }

    public static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    public static TextMeshProUGUI Text(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    public static AudioManager Audio()
    {
        GameObject obj = Block("AudioManager", "Untagged", 0f, 0f, 0f);
        AudioManager audio = obj.AddComponent<AudioManager>();
        audio.sounds = SoundNames.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1f, pitch = 1f }).ToArray();
        obj.SetActive(true);
        return audio;
    }

    public static void PauseAndLoading()
    {
        new GameObject("PauseMenu").AddComponent<PauseMenu>();
        GameObject overlay = Block("Loading", "Untagged", 0f, 0f, 0f);
        overlay.AddComponent<loading>();
        overlay.SetActive(true);
    }

    /// <summary>A player ("Player" or "Player2") with its sword and slash children, its texts and a beam prefab.</summary>
    public static GameObject Player(string tag, float x, float y)
    {
        GameObject player = Block(tag, tag, x, y, 0.5f, 1f);
        player.AddComponent<Rigidbody2D>();
        player_movement movement = player.AddComponent<player_movement>();
        movement.WeaponText = Text(tag + " weapon");
        movement.DashForce = 6f;
        movement.StartDashTimer = 0.2f;
        movement.DashCoolDown = 1f;
        player.AddComponent<player_hurt>();

        GameObject sword = Block(tag + " sword", "Sword", x + 0.5f, y, 0.6f, 0.3f, true);
        sword.transform.parent = player.transform;
        sword.AddComponent<Sword>().spriteArray = Sprites("sword", 4);
        GameObject slashing = Block(tag + " slash", "Untagged", x, y, 0f);
        slashing.transform.parent = player.transform;
        slashing.AddComponent<slash>();

        GameObject beamPrefab = Block("Beam", "Untagged", 0f, 0f, 0.5f, 0.5f, true);
        beamPrefab.AddComponent<beam>();
        PlayerAttack attack = player.AddComponent<PlayerAttack>();
        attack.Sword = sword.GetComponent<Collider2D>();
        attack.Sword2 = sword;
        attack.Beam = beamPrefab;

        if (tag == "Player")
        {
            player.AddComponent<coin_collect>().CoinCountText = Text("Coins");
            player.AddComponent<static1>().PotionText = Text("Potions");
        }
        else
        {
            player.AddComponent<coin_collect_p2>();
            player.AddComponent<static2>();
        }
        player.SetActive(true);
        sword.SetActive(true);
        slashing.SetActive(true);
        return player;
    }

    /// <summary>An enemy hitbox with enemy_agro aimed at both players and enemy_damage.</summary>
    public static GameObject Enemy(string name, float x, float y, GameObject player1, GameObject player2)
    {
        GameObject enemy = Block(name, "Enemy", x, y, 0.6f, 1f, true);
        enemy.AddComponent<Rigidbody2D>();
        enemy_agro agro = enemy.AddComponent<enemy_agro>();
        agro.Player1 = agro.Player = player1;
        agro.Player2 = player2;
        agro.range = 5;
        agro.delaying = 1f;
        enemy_damage damage = enemy.AddComponent<enemy_damage>();
        damage.health = 2;
        damage.damage = 1;
        damage.knockback = 3f;
        return enemy;
    }

    /// <summary>An inactive ground probe T (forward_walk or back_walk) at the enemy's feet, dx from it along x; a child, so it flips with the enemy.</summary>
    public static GameObject Feet<T>(GameObject enemy, float dx) where T : MonoBehaviour, new()
    {
        GameObject feet = Block(enemy.name + " feet", "Untagged", enemy.transform.position.x + dx, enemy.transform.position.y - 0.45f, 0.2f, 0.2f, true);
        feet.transform.parent = enemy.transform;
        feet.AddComponent<T>();
        return feet;
    }

    /// <summary>The level exit; in the shop (shop true) it leads to the level saved on the way in.</summary>
    public static LevelChange Exit(GameObject player1, GameObject player2, float x, bool shop)
    {
        GameObject exit = Block("Exit", "Untagged", x, 0f, 1f, 2f, true);
        LevelChange change = exit.AddComponent<LevelChange>();
        change.Player = player1;
        change.Player2 = player2;
        change.current_scene = "level 1";
        change.next_scene = "level 2";
        change.IsShop = shop;
        exit.SetActive(true);
        return change;
    }
}
