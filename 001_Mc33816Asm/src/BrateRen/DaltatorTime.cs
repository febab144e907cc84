/*
 * Declares option enums: a time base with count and range aliases, plus comma and units flags.
 */
namespace BrateRen
{
  public enum BASE_TIME
  {
    BASE_US = 0,
    BASE_NS,
    BASE_PS,

    /// <summary>
    /// Placed after the three real bases so it equals their count; the later aliases reuse existing
    /// values.
    /// </summary>
    NUM_BASE_TIMES,

    BASE_DEFAULT = 0,
    BASE_MIN = 0,
    BASE_MAX = BASE_PS,
  }

  public enum INC_COMMA
  {
    YES_COMMA = 0,
    NO_COMMA
  }

  public enum INC_UNITS
  {
    YES_UNITS = 0,
    NO_UNITS,
  }
}
