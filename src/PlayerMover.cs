/*
 * Steers the player car sideways from on-screen buttons or the keyboard, pins it to one row within
 * horizontal bounds, and tilts it toward its sideways motion. Holding nitro doubles the static
 * speed that movers scale their velocity by, and it also doubles score gain. Touching a Car sets
 * the static crashed flag, which stops this script and the movers and shows game over. Touching a
 * Coin adds to the coins and the score. Start resets the static score, crash flag and speed for a
 * new run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using CyneVik.GameConstructor;

public class PlayerMover : MonoBehaviour
{

    public float sidewaysSpeed = 5f;
    public float minX = -3.6f;
    public float maxX = 3.6f;
    public static float totalScore = 0;
    public float tilt = 2f;
    public float titltSpeed = 10f;
    public float costPerCoin = 10;
    public float scorePerSecond = 5f;
    /// <summary>
    /// Start never resets this, so the coin count carries over from run to run while the game stays
    /// open.
    /// </summary>
    public static int coins = 0;
    public float turboDoublingScore = 2f;
    public GameObject[] turboFire;

    public AudioClip crashSound;
    public static bool crashed = false;
    public ButtonUIController leftUiController;
    public ButtonUIController rightUiController;
    public ButtonUIController nitroUiController;
    public static float speed = 1.0f;
    public Text scoreText;
    public Text coinsText;
    public AudioSource coinsAudioSource;

    private float yPos;
    private Rigidbody2D rb2D;
    private float timeScore = 0;
    private float coinsScore = 0;
    private bool doublingScore = false;
    private bool speedDoubled = false;
    private AudioSource audio;

    private void Start()
    {
        costPerCoin = SingletonPrefab<GameConstructor>.Instance.costPerCoin;
        int selectedPlayerCar = PlayerPrefsX.GetInt(Vars.SELECTED_PLAYER_CAR, 0);
        GetComponent<SpriteRenderer>().sprite = SingletonPrefab<GameConstructor>.Instance.playerCars[selectedPlayerCar];
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        var boxCollider = transform.gameObject.AddComponent<BoxCollider2D>();
        boxCollider.isTrigger = true;
        // The trigger is fitted to the sprite set above and then shrunk by 0.8 units in width and
        // height, giving a tighter hitbox.
        boxCollider.size = new Vector2(boxCollider.size.x - 0.8f, boxCollider.size.y - 0.8f);
        UiManagerGame.Instance.ToggleGameOver(false);
        totalScore = 0;
        crashed = false;
        rb2D = GetComponent<Rigidbody2D>();
        audio = GetComponent<AudioSource>();
        yPos = rb2D.position.y;
        speed = 1.0f;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!crashed)
        {

            if (other.CompareTag("Car"))
            {
                rb2D.isKinematic = true;
                rb2D.velocity = new Vector2(0, 0);
                crashed = true;
                ToggleNitro(false);
                UiManagerGame.Instance.ToggleGameOver(true);

                audio.clip = crashSound;
                audio.loop = false;
                audio.Play();

            }

        }

        // Coins are collected even after a crash, because this check sits outside the crashed
        // guard.
        if (other.CompareTag("Coin"))
        {
            audio.PlayOneShot(SingletonPrefab<GameConstructor>.Instance.coinSound);
            Destroy(other.gameObject);
            coins++;
            coinsText.text = coins.ToString();
            coinsScore += costPerCoin;
        }
    }

    private void FixedUpdate()
    {

        if (!crashed)
        {
            float horizontal = leftUiController.input + rightUiController.input;
            // Buttons take priority, and the keyboard axis is read only when the button inputs sum
            // to zero.
            if (horizontal == 0)
            		horizontal = Input.GetAxis("Horizontal");

            Vector3 movement = new Vector3(horizontal, 0.0f, 0.0f);
            rb2D.velocity = movement * sidewaysSpeed;


            // The velocity is set first, and then the position is clamped to the range minX to
            // maxX with y pinned to yPos, so the car stays on its row and inside the bounds.
            rb2D.position = new Vector3
            (
                Mathf.Clamp(rb2D.position.x, minX, maxX),
                yPos,
                0.0f
            );

            float rotate = 0f;

            // At either bound the target tilt stays zero, so the car straightens while it is
            // pressed against an edge.
            if (rb2D.position.x < maxX && rb2D.position.x > minX)
            {
                rotate = rb2D.velocity.x;
            }

            // Eases toward velocity.x times -tilt; for example, a velocity of 5 with a tilt of 2
            // targets -10 degrees.
            rb2D.rotation = Mathf.Lerp(rb2D.rotation, rotate * -tilt, Time.deltaTime * titltSpeed);

        }

    }


    private void Update()
    {
        if (!crashed)
        {
            
            if (nitroUiController.input > 0 || Input.GetAxisRaw("Vertical") > 0)
            {
                // speedDoubled makes this happen once per hold, and on release speed and pitch are
                // divided back, which restores speed 1.
                if (!speedDoubled)
                {
                    ToggleNitro(true);
                    doublingScore = true;
                    speed *= 2.0f;
                    audio.pitch *= 1.1f;
                    speedDoubled = true;
                }
            }
            else
            {
                if (speedDoubled)
                {
                    ToggleNitro(false);
                    doublingScore = false;
                    speed /= 2.0f;
                    audio.pitch /= 1.1f;
                    speedDoubled = false;
                }
            }

            // With the defaults, score grows by 5 per second, or by 10 per second under nitro.
            if (doublingScore)
                timeScore += Time.deltaTime * scorePerSecond * turboDoublingScore;
            else
                timeScore += Time.deltaTime * scorePerSecond;

            totalScore = timeScore + coinsScore;

            scoreText.text = Mathf.Round(totalScore).ToString();

        }
    }

    void ToggleNitro(bool value)
    {
        for (int i = 0; i < turboFire.Length; i++)
        {
            turboFire[i].SetActive(value);
        }
    }





}
