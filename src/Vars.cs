/*
 * Holds the string keys for saved player data; the selected-car key is read when the player car
 * starts.
 */
using UnityEngine;

public class Vars : MonoBehaviour
{
    public const string SELECTED_PLAYER_CAR = "selectedPlayerCarNumber";
    public const string UNLOCKER_LIST_CARS = "unlockedListCars";
    public const string COINS = "countCoins";
    public const string HIGHSCORE = "highScore";
    public const string MUSIC_ON = "musicValue";
    public const string SOUND_ON = "soundValue";
}
