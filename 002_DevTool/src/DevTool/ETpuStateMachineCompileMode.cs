/*
 * Three compile modes, ordered from no error checking to complete checking.
 */
namespace DevTool
{
   public enum ETpuStateMachineCompileMode
   {
      FAST_NO_ERROR_CHECKING,
      BASIC_ERROR_CHECKING,
      COMPLETE_ERROR_CHECKING
   }
}
