/*
 * Drives the game scripts through GameLoop.Run in fixed 0.02 s frames. It checks steering, nitro,
 * score, coins, crashes and traffic speed, and tests the weighted picker on its own. Each test
 * sets up its inputs, runs some seconds, then asserts on positions, statics and UI text. Hold
 * presses a button, runs the loop and releases it.
 */
using System.Collections.Generic;
using System.Linq;
using CyneVik.GameConstructor;
using UnityEngine;
using Xunit;

// The scripts share statics, so the tests stay in this one class, which xunit runs one test at a time.
public class GameTests
{
    /// <summary>
    /// xunit makes a new instance for each test, so each test gets a freshly loaded scene.
    /// </summary>
    private readonly PlayerMover player = Scene.Load();

    [Fact]
    public void StartLoadsTheSelectedCarAndResetsTheLastRun()
    {
        PlayerPrefs.SetInt(Vars.SELECTED_PLAYER_CAR, 1);
        GameConstructor.Instance.costPerCoin = 25;
        PlayerMover.crashed = true;
        PlayerMover.speed = 2;
        // One frame is enough for Start to run.
        GameLoop.Run(0.02f);
        Assert.Same(GameConstructor.Instance.playerCars[1], player.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(25, player.costPerCoin);
        Assert.False(PlayerMover.crashed);
        Assert.Equal(1, PlayerMover.speed);
        Assert.False(UiManagerGame.Instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void ButtonsOutrankTheKeyboardAndSteerTiltingUpToTheLaneLimit()
    {
        Input.axes["Horizontal"] = -1;
        // 0.2 s is 10 frames.
        GameLoop.Run(0.2f);
        Assert.Equal(-1, player.transform.position.x, 2);
        Hold(player.rightUiController, 0.2f);
        Assert.Equal(0, player.transform.position.x, 2);
        Assert.True(player.GetComponent<Rigidbody2D>().rotation < -1);

        Input.axes.Clear();
        Hold(player.rightUiController, 2);
        // One frame after release, before the rotation is checked to be back near zero.
        GameLoop.Run(0.02f);
        Assert.Equal(player.maxX, player.transform.position.x);
        Assert.InRange(player.GetComponent<Rigidbody2D>().rotation, -0.01f, 0);
    }

    [Fact]
    public void NitroDoublesSpeedAndScoreOnceWhileHeld()
    {
        GameLoop.Run(0.02f);
        // One frame first, so Start has run before the baseline score is read.
        float score = PlayerMover.totalScore;
        player.nitroUiController.OnPointerDown(null);
        GameLoop.Run(1);
        Assert.Equal(2, PlayerMover.speed);
        Assert.True(player.turboFire[0].activeSelf);
        // The score gained over 1 s with nitro held must be 10 to one decimal place.
        Assert.Equal(10, PlayerMover.totalScore - score, 1);

        player.nitroUiController.OnPointerUp(null);
        GameLoop.Run(0.02f);
        Assert.Equal(1, PlayerMover.speed);
        Assert.False(player.turboFire[0].activeSelf);
    }

    [Fact]
    public void ScoreIsTimePointsPlusCoinPoints()
    {
        // Both coins sit on the player's own spot, (0, -3), so they overlap it from the first
        // frame.
        Scene.Spawn("Coin", 0, -3);
        Scene.Spawn("Coin", 0, -3);
        GameLoop.Run(4);
        Assert.Equal("40", player.scoreText.text);
    }

    [Fact]
    public void CoinMetIsRemovedAndCounted()
    {
        int coins = PlayerMover.coins;
        Scene.Spawn("Coin", 0, 0);
        GameLoop.Run(2);
        Assert.Null(Object.FindObjectOfType<Mover>());
        Assert.Equal((coins + 1).ToString(), player.coinsText.text);
    }

    [Fact]
    public void CrashShowsGameOverAndStopsTrafficSteeringNitroAndScore()
    {
        // The car sits 0.5 to the right of the player and 1.15 above it.
        Mover car = Scene.Spawn("Car", 0.5f, -1.85f);
        player.nitroUiController.OnPointerDown(null);
        GameLoop.Run(0.1f);
        Hold(player.rightUiController, 0.02f);
        Assert.True(UiManagerGame.Instance.gameOverPanel.activeSelf);
        Assert.False(player.turboFire[0].activeSelf);

        // After the crash, these values must not change while steering is held for a second.
        float x = player.transform.position.x, y = car.transform.position.y;
        string score = player.scoreText.text;
        Hold(player.rightUiController, 1);
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(y, car.transform.position.y);
        Assert.Equal(score, player.scoreText.text);
    }

    [Fact]
    public void TrafficMovesAtItsOwnSpeedTimesTheSharedSpeed()
    {
        Mover coin = Scene.Spawn("Coin", 2.4f, 10);
        coin.speed = -2;
        GameLoop.Run(0.02f);
        PlayerMover.speed = 1.5f;
        float y = coin.transform.position.y;
        GameLoop.Run(1);
        // A speed of -2 times the shared 1.5 over 1 s moves the coin 3 units down.
        Assert.Equal(y - 3, coin.transform.position.y, 1);
    }

    [Fact]
    public void FasterCarHandsItsSpeedToTheCarBelowWithinItsDistance()
    {
        // The near car has a faster car 3 above it in its lane; the far one has its faster car 4
        // above.
        Mover near = Scene.Spawn("Car", 2.4f, 0), far = Scene.Spawn("Car", -2.4f, 0);
        Scene.Spawn("Car", 2.4f, 3).speed = -5;
        Scene.Spawn("Car", -2.4f, 4).speed = -5;
        GameLoop.Run(0.02f);
        Assert.Equal(-5, near.speed);
        // The far car's speed is expected to stay at -3.
        Assert.Equal(-3, far.speed);
    }

    [Fact]
    public void WeightedPickFollowsTheWeights()
    {
        var randomizer = WeightedRandomizer.From(new Dictionary<string, int> { { "rare", 1 }, { "common", 3 }, { "most", 4 } });
        var picks = Enumerable.Range(0, 8000).Select(i => randomizer.TakeOne()).ToList();
        // 8000 picks at weights 1:3:4 expect about 1000 rare and 3000 common picks, with ±150 and
        // ±300 allowed.
        Assert.InRange(picks.Count(pick => pick == "rare"), 850, 1150);
        Assert.InRange(picks.Count(pick => pick == "common"), 2700, 3300);
    }

    private static void Hold(ButtonUIController button, float seconds)
    {
        button.OnPointerDown(null);
        GameLoop.Run(seconds);
        button.OnPointerUp(null);
    }
}
