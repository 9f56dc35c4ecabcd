/*
 * An asset holding the tunable bonus amount, bonus interval and collectible price. Because of
 * opt-in member serialization, Json.NET reads and writes only the fields marked JsonProperty.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Core.HyperEngine.Scripts.Engine.Config
{
    [CreateAssetMenu(fileName = "New basic hyper configuration", menuName = "Hyper Engine/New basic configuration file")]
    [JsonObject(MemberSerialization.OptIn)]
    public class BaseGameConfiguration : ScriptableObject
    {
        [JsonProperty]
        public int BonusCurrencyAmount = 1000;
        [JsonProperty]
        public int BonusDurationMinutes = 60;
        [JsonProperty]
        public int CollectiblePrice = 1000;

        /// <summary>
        /// Unity calls this in the editor when values change. It clamps each value to at least 1,
        /// so a zero or negative amount, interval or price cannot be kept from the inspector.
        /// </summary>
        private void OnValidate()
        {
            BonusCurrencyAmount = Mathf.Max(1, BonusCurrencyAmount);
            BonusDurationMinutes = Mathf.Max(1, BonusDurationMinutes);
            CollectiblePrice = Mathf.Max(1, CollectiblePrice);
        }
    }
}
