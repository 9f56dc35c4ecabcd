/*
 * Loads and saves player progress as JSON under one PlayerPrefs key. With the default argument,
 * GetPlayerProgress returns one lazily loaded instance shared by all callers. Passing false reads
 * storage afresh and returns new defaults when nothing is stored. Changes to the shared instance
 * persist only once SaveCachedPlayerProgress writes it back.
 */
using Assets.Core.HyperEngine.Scripts.Meta;
using JellyTools.Utils;
using System;
using UnityEngine;

public static class PlayerProgression
{
	private const string ProgressPlayerPrefKey = "Player_Progress";

	private static readonly Lazy<PlayerProgressData> _dataLazy = new Lazy<PlayerProgressData>(() => GetPlayerProgress(false));
	public static PlayerProgressData GetPlayerProgress(bool useCache = true)
	{
		if (useCache)
		{
			return _dataLazy.Value; 
		}

		string playerProgressJson = PlayerPrefs.GetString(ProgressPlayerPrefKey, string.Empty);

		if (StringUtil.IsNullOrEmpty(playerProgressJson))
		{
			return new PlayerProgressData();
		}

		return JsonUtil.Deserialize<PlayerProgressData>(playerProgressJson);
	}

	public static void SaveCachedPlayerProgress()
	{
		SavePlayerProgress(_dataLazy.Value);
	}


	public static void SavePlayerProgress(PlayerProgressData data)
	{
		PlayerPrefs.SetString(ProgressPlayerPrefKey, JsonUtil.Serialize(data));
	}
}
