/*
 * Two-valued flag for whether units are included; YES_UNITS is 0.
 */
namespace BrateRen
{
   public enum INC_UNITS
   {
      YES_UNITS,
      NO_UNITS
   }
}
