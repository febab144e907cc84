/*
 * Two-valued flag for whether a comma is included; YES_COMMA is 0.
 */
namespace BrateRen
{
   public enum INC_COMMA
   {
      YES_COMMA,
      NO_COMMA
   }
}
