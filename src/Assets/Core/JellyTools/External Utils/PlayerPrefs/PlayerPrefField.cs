/*
 * Typed values kept in the engine's PlayerPrefs under a key, as JSON. Value reads and writes
 * PlayerPrefs on each use and gives the default while the key is absent.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Core.JellyTools.External_Utils.PlayerPrefs
{
	public class PlayerPrefField<T>
	{
		private readonly string _key;
		private readonly T _defaultValue;

		public PlayerPrefField(string key, T defaultValue)
		{
			_key = key;
			_defaultValue = defaultValue;
		}

		public T Value
		{
			get
			{
				return UnityEngine.PlayerPrefs.HasKey(_key) ? Read(UnityEngine.PlayerPrefs.GetString(_key)) : _defaultValue;
			}
			set
			{
				UnityEngine.PlayerPrefs.SetString(_key, JsonConvert.SerializeObject(value));
			}
		}

		protected virtual T Read(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
	}

	public class BooleanPlayerPrefField : PlayerPrefField<bool>
	{
		public BooleanPlayerPrefField(string key, bool defaultValue) : base(key, defaultValue)
		{
		}
	}

	public class StructPlayerPrefField<T> : PlayerPrefField<T> where T : struct
	{
		public StructPlayerPrefField(string key, T defaultValue) : base(key, defaultValue)
		{
		}
	}

	public class ScriptableObjectPlayerPrefField<T> : PlayerPrefField<T> where T : ScriptableObject
	{
		public ScriptableObjectPlayerPrefField(string key, T defaultValue) : base(key, defaultValue)
		{
		}

		protected override T Read(string json)
		{
			T value = ScriptableObject.CreateInstance<T>();
			JsonConvert.PopulateObject(json, value);
			return value;
		}
	}
}
