/*
 * Base of the scene singletons: Awake publishes the component as instance and then calls
 * InternalInit; OnDestroy calls InternalOnDestroy.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	public static T instance { get; private set; }

	protected virtual void Awake()
	{
		instance = (T)this;
		InternalInit();
	}

	protected virtual void OnDestroy()
	{
		InternalOnDestroy();
	}

	protected virtual void InternalInit()
	{
	}

	protected virtual void InternalOnDestroy()
	{
	}
}
