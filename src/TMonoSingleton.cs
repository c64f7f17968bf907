/*
 * A MonoBehaviour singleton: Instance returns the one component of type T, creating a GameObject
 * that holds it on first use.
 */
using UnityEngine;

public class TMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_instance;

	public static T Instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return m_instance;
		}
	}
}
