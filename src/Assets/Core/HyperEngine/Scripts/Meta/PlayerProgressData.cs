/*
 * Holds one player's saved progress as a JSON-serializable object: currency, level, owned
 * collectibles, per-level state keyed by string, and assorted flags and counters. The constructor
 * creates both collections empty, so fresh data has no null collections.
 * EnsureHasDefaultCollectible seeds the selection and ownership with a given name, and
 * HasCollectible answers ownership queries. LevelState holds per-level flags plus a list of
 * Vector3Int entries.
 */
using JellyTools.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
	[JsonObject]
	public class PlayerProgressData
	{
		public int Currency = 300;
		public int Level = 1;
		public int PlayerSkill = 100;
		public bool FirstLaunch = true;
		
		public HashSet<string> Collectibles;
		public Dictionary<string, LevelState> LevelsProgression;
		public string SelectedCollectible;
		public string SelectedBall;
		public int HighScore;
		public int StarsCollected;
		public bool DidTurorial;
		public bool IsSubscribed;
		public bool BoxAvailable=true;
		public int Plays;

		public string LastDayPlayed;

		public PlayerProgressData()
		{
			Collectibles = new HashSet<string>();
			LevelsProgression = new Dictionary<string, LevelState>();
		}

		public void EnsureHasDefaultCollectible(string defaultCollectibleName)
		{
			// Only an empty or null selection is replaced, so a choice the player already made
			// survives. The name is added to the owned set only when it is missing.
			if (StringUtil.IsNullOrEmpty(SelectedCollectible))
			{
				SelectedCollectible = defaultCollectibleName;
			}
			if (!Collectibles.Contains(defaultCollectibleName))
			{
				Collectibles.Add(defaultCollectibleName);
			}
		}

		public bool HasCollectible(string collectibleName)
		{
			// Collectibles can be null if it is set after construction, for example from
			// deserialized data. In that case it is recreated empty, so the lookup returns false
			// instead of throwing.
			if (Collectibles == null)
			{
				Collectibles = new HashSet<string>();
			}
			return Collectibles.Contains(collectibleName);
		}
	}

	[JsonObject]
	public class LevelState
	{
		public bool DidPaidDecoration;

		public bool DidPremiumDecoration;

		public bool IsCompleted;

		public bool DidShare;

		public List<Vector3Int> levelSavedData;
		public LevelState()
		{
			levelSavedData = new List<Vector3Int>();
		}
	}
}
