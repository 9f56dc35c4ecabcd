/*
 * A single shared boolean setting, created with key "Sounds" and default true.
 */
using Assets.Core.JellyTools.External_Utils.PlayerPrefs;

namespace Assets.Core.HyperEngine.Scripts.Engine
{
	public static class SettingsManager
	{
		public static BooleanPlayerPrefField Sounds = new BooleanPlayerPrefField("Sounds", true);
	}
}
