/// <summary>
/// Selects the state data width: standard_24bit (zero, the default) or small_8bit.
/// </summary>
public enum StateDataMode
{
    standard_24bit,
    small_8bit,
}
