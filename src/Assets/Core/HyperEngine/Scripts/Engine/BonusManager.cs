/*
 * Grants a fixed currency bonus at most once per configured interval, keeping the last claim time
 * in a persisted preference field. TryClaimBonus compares the local clock with GetNextBonusTime.
 * When the bonus is due, it adds the configured amount to the cached player progress, records the
 * claim time and then saves the progress.
 */
using System;
using Assets.Core.HyperEngine.Scripts.Engine.Config;
using Assets.Core.JellyTools.External_Utils.PlayerPrefs;

namespace Assets.Core.HyperEngine.Scripts.Engine
{
    public static class BonusManager
    {
        /// <summary>
        /// The default of DateTime.MinValue puts the next bonus time far in the past, so the first
        /// claim always succeeds.
        /// </summary>
        private static readonly StructPlayerPrefField<DateTime> LastBonusTime = new StructPlayerPrefField<DateTime>("LastBonusTime", DateTime.MinValue);

        public static bool TryClaimBonus()
        {
            DateTime nextBonusDateTime = GetNextBonusTime();

            if (DateTime.Now < nextBonusDateTime)
            {
                return false;
            }

            BaseGameConfiguration config = ConfigManager.GetLoadedBaseConfig();

            Meta.PlayerProgressData currentProgress = PlayerProgression.GetPlayerProgress(true);
            currentProgress.Currency += config.BonusCurrencyAmount;
            LastBonusTime.Value = DateTime.Now;
            PlayerProgression.SaveCachedPlayerProgress();

            return true;
        }

        public static DateTime GetNextBonusTime()
        {
            BaseGameConfiguration config = ConfigManager.GetLoadedBaseConfig();

            // Example: a last claim at 12:00 with a 60 minute interval gives 13:00, and
            // TryClaimBonus succeeds from then on.
            return LastBonusTime.Value.AddMinutes(config.BonusDurationMinutes);
        }
    }
}
