/*
 * Build tools a file may use, with Invalid at zero and None last.
 */
namespace DevTool
{
   internal enum BuildTool
   {
      Invalid,
      DALRALIO_ASM,
      ASM816,
      DALRALIO_CC,
      SELLEZO_ETPU,
      SELLEZO_SPD816,
      DALRALIO_LINK,
      None
   }

} // namespace DevTool
