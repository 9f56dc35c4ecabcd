/*
 * Downloads JSON with WWW in a coroutine on the helper object and fills a target object from it.
 * The returned promise resolves with the filled target, or with null when the download fails, the
 * JSON does not fit, or the timeout passes first.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace JellyTools.Utils
{
	public static class WWWUtil
	{
		public static Promise<T> LoadData<T>(string url, float timeoutSeconds, T target) where T : class
		{
			var promise = new Promise<T>();
			JBMonoHelper.HelperGameObject.StartCoroutine(LoadDataCoroutine(url, timeoutSeconds, target, promise));
			return promise;
		}

		private static IEnumerator LoadDataCoroutine<T>(string url, float timeoutSeconds, T target, Promise<T> promise) where T : class
		{
			using var www = new WWW(url);
			float deadline = Time.realtimeSinceStartup + timeoutSeconds;
			while (!www.isDone && Time.realtimeSinceStartup < deadline)
			{
				yield return null;
			}

			if (!www.isDone || www.error != null)
			{
				Debug.LogError(string.Format("Failed to load {0}: {1}", url, www.isDone ? www.error : "timed out"));
				promise.Resolve(null);
				yield break;
			}

			try
			{
				JsonConvert.PopulateObject(www.text, target);
			}
			catch (JsonException e)
			{
				Debug.LogError(string.Format("Failed to read {0}: {1}", url, e.Message));
				target = null;
			}
			promise.Resolve(target);
		}
	}

	public class Promise<T>
	{
		private bool _resolved;
		private T _value;
		private Action<T> _callbacks;

		public Promise<T> Done(Action<T> callback)
		{
			if (_resolved)
			{
				callback(_value);
			}
			else
			{
				_callbacks += callback;
			}
			return this;
		}

		public void Resolve(T value)
		{
			_value = value;
			_resolved = true;
			if (_callbacks != null)
			{
				_callbacks(value);
			}
		}
	}
}
