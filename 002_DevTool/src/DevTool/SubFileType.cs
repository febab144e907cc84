/*
 * Source and project file kinds, where Invalid is the zero default.
 */
namespace DevTool
{
   public enum SubFileType
   {
      Invalid,
      SourceCETec,
      SourceCLegacy,
      SourceAsmBelreZa,
      SourceAsmGalmevan,
      ProjectDevTool,
      ProjectLegacy
   }
}
