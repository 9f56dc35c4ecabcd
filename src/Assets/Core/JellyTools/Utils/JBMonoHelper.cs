/*
 * A helper component, made on first use and kept across scenes, that runs coroutines for static
 * code and passes the engine's OnApplicationPause on to its ApplicationPause listeners.
 */
using System;
using UnityEngine;

namespace JellyTools.Utils
{
	public class JBMonoHelper : MonoBehaviour
	{
		private static JBMonoHelper _helper;

		public event Action<bool> ApplicationPause;

		public static JBMonoHelper HelperGameObject
		{
			get
			{
				if (!_helper)
				{
					var helperObject = new GameObject("JBMonoHelper");
					DontDestroyOnLoad(helperObject);
					_helper = helperObject.AddComponent<JBMonoHelper>();
				}
				return _helper;
			}
		}

		private void OnApplicationPause(bool pause)
		{
			if (ApplicationPause != null)
			{
				ApplicationPause(pause);
			}
		}
	}
}
