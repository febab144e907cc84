/// <summary>
/// Selects how a state machine is entered: single (zero, the default) or use_flag0.
/// </summary>
public enum StateMachineEntryMode
{
    single,
    use_flag0,
}
