// different than specg drivers WAVEFORM_TYPE enum
public enum WAVEFORM_TYPE
{
   /// <summary>
   /// Invalid is value 0, so an unset waveform reads as Invalid rather than a real kind.
   /// </summary>
   Invalid,
   Digital,
   AnalogVoltage,
   AnalogCurrent,
   VariableNormal,
   VariableStateMachine,
   VariableScript,
   Off
}
