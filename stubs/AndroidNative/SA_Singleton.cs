// Stand-in for Android Native's SA_Singleton<T>: a MonoBehaviour singleton. The first use of
// instance finds the component in the scene or makes a GameObject holding it, kept across scenes.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance = null;

	public static T instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType( typeof( T ) ) as T;

				if( _instance == null )
				{
					_instance = new GameObject( typeof( T ).Name ).AddComponent<T>();
					DontDestroyOnLoad( _instance.gameObject );
				}
			}

			return _instance;
		}
	}
}
