/*
 * Gives each MonoBehaviour subclass T a static Instance that finds an existing T in the scene on
 * first access, or else logs a warning, creates a GameObject named after T and adds one.
 */
using UnityEngine;

/// <summary>
/// Singleton monoBehaviour  
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
    private static T instance; 
    public static T Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = (T) FindObjectOfType(typeof(T));
 
                if (instance == null)
                {
                    Debug.LogWarning(typeof(T) + "is nothing instantiate!");
                    var obj = new GameObject(typeof(T).Name);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
