/*
 * Builds the game scene and fills three rows of three lanes with traffic drawn by weight. Then
 * each input line of the form "button seconds" holds that button while the game loop runs for that
 * long. After each line it prints the player's x, score, coins and whether the game is over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Does Unity's part: loads the scene, fills the lanes ahead, then plays the moves read from standard input.
PlayerMover player = Scene.Load();
// The keys are (tag, speed) pairs and the values are their weights, 3:1:2.
var picker = WeightedRandomizer.From(new Dictionary<(string, float), int> { { ("Car", -1f), 3 }, { ("Car", -2f), 1 }, { ("Coin", -1f), 2 } });
// Rows go at y = 4, 8 and 12, and the lanes at x = -2.4, 0 and 2.4.
for (float y = 4; y < 16; y += 4)
{
    foreach (float x in new[] { -2.4f, 0f, 2.4f })
    {
        var (tag, speed) = picker.TakeOne();
        Scene.Spawn(tag, x, y).speed = speed;
        Console.WriteLine($"{tag} at ({x}, {y}), speed {speed}");
    }
}

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] move = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Lines with fewer than two words are skipped; an unknown first word gives a null button, so
    // the loop still runs with nothing held.
    if (move.Length < 2)
        continue;
    ButtonUIController button = move[0] switch
    {
        "left" => player.leftUiController,
        "right" => player.rightUiController,
        "nitro" => player.nitroUiController,
        _ => null
    };
    button?.OnPointerDown(null);
    // The invariant culture makes "0.5" parse the same in every locale, and a word that is not a
    // number throws.
    GameLoop.Run(float.Parse(move[1], CultureInfo.InvariantCulture));
    // Releasing after the run makes the hold last exactly the given seconds.
    button?.OnPointerUp(null);
    Console.WriteLine($"{line}: x {player.transform.position.x:0.00}, score {player.scoreText.text}, "
        + $"coins {player.coinsText.text}, game over {UiManagerGame.Instance.gameOverPanel.activeSelf}");
}
