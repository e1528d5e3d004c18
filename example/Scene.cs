/*
 * Builds in code every object the game scripts look up: the settings, the UI manager with its game
 * over panel, and the player car with its three buttons, turbo fire, crash sound and texts. Load
 * starts by emptying the game loop, so each call, once per test, begins from a bare scene. Spawn
 * makes one traffic object with a body and a collider and returns its Mover, so the caller can set
 * its speed.
 */
using UnityEngine;
using UnityEngine.UI;
using CyneVik.GameConstructor;

/// <summary>
/// The game scene as Unity would load it, built in code, with blank art.
/// </summary>
public static class Scene
{
    public static PlayerMover Load()
    {
        // Each new GameObject adds itself to the loop's scene, so this must come before anything
        // is created.
        GameLoop.Clear();
        GameConstructor settings = new GameObject().AddComponent<GameConstructor>();
        // Two sprites, so the car index 1 that the tests select exists.
        settings.playerCars = new[] { new Sprite(), new Sprite() };
        settings.coinSound = new AudioClip();
        // AddComponent runs Awake at once, so Instance is set here before the panel is assigned.
        new GameObject().AddComponent<UiManagerGame>().gameOverPanel = new GameObject();

        GameObject car = new GameObject();
        car.transform.position = new Vector3(0, -3, 0);
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<SpriteRenderer>();
        car.AddComponent<AudioSource>();
        PlayerMover player = car.AddComponent<PlayerMover>();
        player.leftUiController = new GameObject().AddComponent<ButtonUIController>();
        // Left gives -1 while pressed; right and nitro keep the default value of 1.
        player.leftUiController.value = -1;
        player.rightUiController = new GameObject().AddComponent<ButtonUIController>();
        player.nitroUiController = new GameObject().AddComponent<ButtonUIController>();
        player.turboFire = new[] { new GameObject() };
        // Turbo fire starts hidden.
        player.turboFire[0].SetActive(false);
        player.crashSound = new AudioClip();
        player.scoreText = new GameObject().AddComponent<Text>();
        player.coinsText = new GameObject().AddComponent<Text>();
        // Both texts start at "0".
        player.scoreText.text = player.coinsText.text = "0";
        return player;
    }

    public static Mover Spawn(string tag, float x, float y)
    {
        GameObject thing = new GameObject();
        thing.tag = tag;
        thing.transform.position = new Vector3(x, y, 0);
        // The body is moved each frame by its velocity, and the 1x1 box takes part in overlaps and
        // raycasts.
        thing.AddComponent<Rigidbody2D>();
        thing.AddComponent<BoxCollider2D>();
        Mover mover = thing.AddComponent<Mover>();
        // Only cars get checkDistance set.
        mover.checkDistance = tag == "Car";
        return mover;
    }
}
