/*
 * Creates the scene's SpaceDataManager in Awake for spaceID, so it exists as soon as the component
 * is added; others reach it through Instance, which each new FirebaseManager overwrites.
 */
using UnityEngine;

namespace Managers
{
    public class FirebaseManager : MonoBehaviour
    {
        public static FirebaseManager Instance;
        public string spaceID = "venue";
        public SpaceDataManager spaceDataManager;

        private void Awake()
        {
            Instance = this;
            spaceDataManager = new SpaceDataManager(spaceID);
        }
    }
}
