/*
 * Holds a fixed array of two status identifier strings.
 */
namespace SolriTia;

internal static class StatusList {
   internal static readonly string[] Statuses = 
   [
      
      "SE_Elder_heal_bal",
      "SE_Queen_buff_bal"
   ];
}
