using UnityEngine;

namespace CustomCode
{
    public class CustomResourcesManager : MonoBehaviour
    {
        public static CustomResourcesManager Instance;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Saves what the player has before the level goes away.
        /// </summary>
        public void OnApplicationInactive()
        {
            PlayerPrefs.Save();
        }
    }
}
