/*
 * A singleton component that, on Start, waits for the codeless IAP listener to finish
 * initializing. It calls OnInitialize immediately if initialization is already complete; otherwise
 * a coroutine checks the flag each frame and calls OnInitialize once it becomes true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoSingleton<PurchaseManager>
{
	private CodelessIAPStoreListener listener;
	private IAPManager _manager;

	protected override void InternalInit()
	{
	}

	protected override void InternalOnDestroy()
	{
	}

	void Start()
	{
		listener = CodelessIAPStoreListener.Instance;
		var extensionProvider = listener.ExtensionProvider;
		
		if (CodelessIAPStoreListener.initializationComplete)
		{
			OnInitialize();
		}
		else
		{
			StartCoroutine(WaitForInitialization());
		}
		
	}

	IEnumerator WaitForInitialization()
	{
		yield return new WaitUntil(() => CodelessIAPStoreListener.initializationComplete);
		OnInitialize();
	}

	void OnInitialize()
	{
		
	}

	void Update()
	{
	}
}
