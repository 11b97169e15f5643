using HarmonyLib;

namespace SolriTia.Patches
{
	[HarmonyPatch(typeof(AudioMan), "Awake")]
	internal static class AudioMan_Awake_Patch
	{
		/// <summary>
		/// Runs after Awake has returned, so the routing service receives an AudioMan that has
		/// finished its own Awake.
		/// </summary>
		private static void Postfix(AudioMan __instance)
		{
			AudioRoutingService.OnAudioManagerReady(__instance);
		}
	}
}
