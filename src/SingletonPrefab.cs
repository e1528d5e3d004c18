using UnityEngine;

namespace CyneVik.GameConstructor
{
    /// <summary>
    /// Gives the one T in the scene, placed there from its prefab.
    /// </summary>
    public class SingletonPrefab<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get { return FindObjectOfType<T>(); }
        }
    }
}
