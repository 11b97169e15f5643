/*
 * Registers the monster terminal commands through MonsterCommandService after each call of
 * Terminal.InitTerminal.
 */
using HarmonyLib;

namespace SolriTia.Patches
{
	[HarmonyPatch(typeof(Terminal), "InitTerminal")]
	internal static class CommandPatches
	{
		private static void Postfix()
		{
			SolriTia.Commands.MonsterCommandService.RegisterTerminalCommands();
		}
	}
}
