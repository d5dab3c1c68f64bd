/*
 * Lazy per-type singleton accessor for MonoBehaviours, cached in a static field.
 */
using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;

    public static T get
    {
    	get
    	{
    		// When none is cached, it uses an existing scene object, or else creates a GameObject
    		// named after the type.
    		if (instance == null)
    		{
    			instance = FindObjectOfType<T>();

    			if (instance == null)
    			{
    				instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
    			}
    		}
    		return instance;
    	}
    }
}
