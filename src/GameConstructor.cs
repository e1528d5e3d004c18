using UnityEngine;

namespace CyneVik.GameConstructor
{
    /// <summary>
    /// The game's settings, held on its prefab: the coin value, the player cars' sprites and the coin sound.
    /// </summary>
    public class GameConstructor : SingletonPrefab<GameConstructor>
    {
        public float costPerCoin = 10;
        public Sprite[] playerCars;
        public AudioClip coinSound;
    }
}
