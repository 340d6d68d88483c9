// Stand-in for the OG framework's Singleton<T>: Instance is the scene's T, or a new GameObject
// holding one.
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    static T instance;

    public static T Instance {
        get {
            // A scene load destroys the cached one; find or make it again.
            if (instance == null) {
                instance = FindObjectOfType<T>();
                if (instance == null) {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
