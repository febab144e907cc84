/*
 * Classifies files into build inputs, source kinds, output reports and generic kinds. Invalid is
 * zero, so an unset field of this type reads as Invalid.
 */
namespace DevTool
{
   public enum UniversalFileType
   {
      Invalid,

      // gui "build" files (excluding bats)
      Project,
      ExeFromLink,
      ExeFromBat,
      MtdtBuild,

      // "build" files (including gui)
      ConsoleBat,
      PrimaryScript,
      StartupScript,
      Vector,
      Circuit,
      Register,
      StateMachineETpu,
      StateMachineSpd816,

      SourceC,
      SourceAsm,
      SourceDfi,
      SourceH,

      // output
      CodeCoverageStatsReport,
      CodeLoadReport,
      SymbolTableReport,
      TraceBufferReport,

      /// <summary>
      /// GraphicImage comes after the report kinds, outside any commented group.
      /// </summary>
      GraphicImage,

      SourceGeneric,
      Text

   }
}
