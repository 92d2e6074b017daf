/*
 * Builds the cast after one empty step, drives both players with held keys and one sword swing,
 * then prints the skeleton's fate, coins, health, sounds and scene. Every loop stops once the
 * active scene is no longer level 1 or the application quits, so reaching the exit ends the run
 * early.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

// The host's part in level 1: builds the cast, then holds keys and presses buttons as a user
// would, stepping the engine stand-in at 50 frames a second.
SceneManager.LoadScene("level 1");
// LoadScene only takes effect at the end of a step, which also removes every object that exists by
// then, so the cast is built after this step; without it the active scene name stays empty and Run
// would never step.
Engine.Step(0f);
AudioManager audio = Level.Audio();
Level.PauseAndLoading();
GameObject player1 = Level.Player("Player", 0f, -0.05f);
GameObject player2 = Level.Player("Player2", -1f, -0.05f);
Level.Block("Ground", "ground", 5f, -1f, 20f, 1f).SetActive(true);
Level.Block("Coin", "Coin", 5f, 0f, 0.4f, 0.4f, true).SetActive(true);

GameObject skeletonEnemy = Level.Enemy("Skeleton", 3f, -0.05f, player1, player2);
skeletonEnemy.AddComponent<skeleton>();
Level.Feet<forward_walk>(skeletonEnemy, 0.3f).SetActive(true);
skeletonEnemy.SetActive(true);

Level.Exit(player1, player2, 8f, false);
bool quit = false;
Application.quitting += () => quit = true;

void Run(float seconds)
{
    for (float t = 0f; t < seconds && !quit && SceneManager.GetActiveScene().name == "level 1"; t += 0.02f)
    {
        Engine.Step(0.02f);
    }
}

player_hurt health1 = player1.GetComponent<player_hurt>(), health2 = player2.GetComponent<player_hurt>();
TMPro.TextMeshProUGUI coinText = player1.GetComponent<coin_collect>().CoinCountText;
Run(1.2f);
Console.WriteLine("Player 1 walks right with D, player 2 with the right arrow.");
Keyboard.current.Press(Key.D);
Keyboard.current.Press(Key.RightArrow);
bool swung = false;
for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name == "level 1"; frame++)
{
    // Fires once, on the first frame that the skeleton is less than 1.5 units to the right of
    // player 1, or anywhere to its left.
    if (!swung && skeletonEnemy.transform.position.x - player1.transform.position.x < 1.5f)
    {
        Console.WriteLine($"Player 1 swings at the skeleton (x {player1.transform.position.x:F2}).");
        player1.GetComponent<PlayerAttack>().Attack();
        swung = true;
    }
    // Frame 50 is one second in, at 0.02 seconds a frame.
    if (frame == 50)
    {
        Keyboard.current.Release(Key.RightArrow);
        Console.WriteLine($"Player 2 stops at x {player2.transform.position.x:F2}.");
    }
    Run(0.02f);
}

Console.WriteLine("Skeleton: " + (skeletonEnemy.GetComponent<enemy_damage>() == null ? "destroyed" : "still standing"));
Console.WriteLine($"Coins: {static1.coins} (shown as {coinText.text})");
Console.WriteLine($"Health: player 1 {health1.health}, player 2 {health2.health}");
Console.WriteLine("Sounds played: " + string.Join(", ", audio.sounds.Where(s => s.source.isPlaying).Select(s => s.name)));
Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);
