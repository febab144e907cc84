/*
 * Classifies files from their extension and answers questions about the resulting type.
 * GetFileType turns a file name's extension into a UniversalFileType, which the Is… predicates and
 * GetBuildToolFromFileType then take as input. TreatAsSourceFileType decides source status
 * straight from the extension instead. Every member is static and keeps no state, so calls can
 * come in any order.
 */
namespace DevTool
{
    class LookupInitSafe
    {
        /// <summary>
        /// Lower-cases the extension before matching, so "CPP" and "cpp" both give SourceC. Several
        /// extensions fold into one type, such as the five image formats and the six text-like
        /// ones. Any extension not listed gives Invalid rather than throwing.
        /// </summary>
        public static UniversalFileType GetFileType(FileName fileName)
        {
            switch (fileName.Extension.ToLower())
            {
                case "etpuideproj":        return UniversalFileType.Project;
                case "fullsysideproj":     return UniversalFileType.Project;
                case "spd816ideproj":      return UniversalFileType.Project;
                case "cpu32ideproj":       return UniversalFileType.Project;
                case "elf":                return UniversalFileType.ExeFromLink;
                case "cod":                return UniversalFileType.ExeFromBat;
                case "mtdtbuild":          return UniversalFileType.MtdtBuild;
                case "bat":                return UniversalFileType.ConsoleBat;
                case "etpucommand":        return UniversalFileType.PrimaryScript;
                case "cpu32command":       return UniversalFileType.PrimaryScript;
                case "spd816command":      return UniversalFileType.PrimaryScript;
                case "vector":             return UniversalFileType.Vector;
                case "etpusmxml":          return UniversalFileType.StateMachineETpu;
                case "spd816smxml":        return UniversalFileType.StateMachineSpd816;
                case "c":                  return UniversalFileType.SourceC;
                case "cpp":                return UniversalFileType.SourceC;
                case "sta":                return UniversalFileType.SourceAsm;
                case "psc":                return UniversalFileType.SourceDfi;
                case "h":                  return UniversalFileType.SourceH;
                case "hpp":                return UniversalFileType.SourceH;
                case "coverage":           return UniversalFileType.CodeCoverageStatsReport;
                case "codereport":         return UniversalFileType.CodeLoadReport;
                case "symtable":           return UniversalFileType.SymbolTableReport;
                case "trace":              return UniversalFileType.TraceBufferReport;
                case "png":                return UniversalFileType.GraphicImage;
                case "bmp":                return UniversalFileType.GraphicImage;
                case "jpg":                return UniversalFileType.GraphicImage;
                case "gif":                return UniversalFileType.GraphicImage;
                case "emf":                return UniversalFileType.GraphicImage;
                case "txt":                return UniversalFileType.Text;
                case "lst":                return UniversalFileType.Text;
                case "map":                return UniversalFileType.Text;
                case "report":             return UniversalFileType.Text;
                case "def":                return UniversalFileType.Text;
                case "gnu":                return UniversalFileType.Text;
                default:                   return UniversalFileType.Invalid;
            }
        }

        /// <summary>
        /// True only for SourceDfi, the type GetFileType gives for the psc extension.
        /// </summary>
        public static bool IsMc33816Asm(UniversalFileType fileType)
        {
            bool ret;

            ret = (fileType == UniversalFileType.SourceDfi);

            return ret;
        }

        /// <summary>
        /// Headers count as well: SourceH, from h or hpp, passes alongside SourceC.
        /// </summary>
        public static bool IsCFile(UniversalFileType fileType)
        {
            bool ret;

            ret = (fileType == UniversalFileType.SourceC || fileType == UniversalFileType.SourceH);

            return ret;
        }

        public static bool IsScriptFile(UniversalFileType fileType)
        {
            bool ret;

            ret = (fileType == UniversalFileType.PrimaryScript);

            return ret;
        }

        /// <summary>
        /// Lists the types that may be opened for editing. Projects, executables, Vector, images,
        /// the four report types and Invalid all give false.
        /// </summary>
        public static bool IsEditableFile(UniversalFileType fileType)
        {
            bool ret;

            ret = (fileType == UniversalFileType.MtdtBuild
                || fileType == UniversalFileType.ConsoleBat
                || fileType == UniversalFileType.PrimaryScript
                || fileType == UniversalFileType.StartupScript
                || fileType == UniversalFileType.StateMachineETpu
                || fileType == UniversalFileType.StateMachineSpd816
                || fileType == UniversalFileType.SourceC
                || fileType == UniversalFileType.SourceAsm
                || fileType == UniversalFileType.SourceDfi
                || fileType == UniversalFileType.SourceH
                || fileType == UniversalFileType.Text
                );

            return ret;
        }


        /// <summary>
        /// Checks the extension itself rather than going through GetFileType, so its list is kept
        /// apart from that mapping. Matching is case-insensitive through the same lower-casing.
        /// </summary>
        public static bool TreatAsSourceFileType(FileName fileName)
        {
            switch (fileName.Extension.ToLower())
            {
                case "c":    return true;
                case "sta":  return true;
                case "psc":  return true;
                case "dfi":  return true;
                case "h":    return true;
                case "cpp":  return true;
                case "hpp":  return true;
                default:     return false;
            }
        }


        /// <summary>
        /// Picks a build tool from the file type; the target is consulted only for SourceC. Types
        /// without a case, headers and text among them, give BuildTool.None.
        /// </summary>
        public static BuildTool GetBuildToolFromFileType(UniversalFileType fileType, GasketTargetType targetType)
        {
            switch (fileType)
            {
                case UniversalFileType.StateMachineETpu:     return BuildTool.SELLEZO_ETPU;
                case UniversalFileType.StateMachineSpd816:   return BuildTool.SELLEZO_SPD816;
                // A C source gets the compiler only for the GTT_SIM_ETPU target. For any other
                // target the inner break leaves the outer switch and falls through to the None at
                // the end.
                case UniversalFileType.SourceC:
                    switch (targetType)
                    {
                        case GasketTargetType.GTT_SIM_ETPU:
                            return BuildTool.DALRALIO_CC;
                        default:
                            break;
                    }
                    break;


                case UniversalFileType.SourceAsm:            return BuildTool.DALRALIO_ASM;
                case UniversalFileType.SourceDfi: return BuildTool.ASM816;
                default:                                     return BuildTool.None;
            }
            // Reached only through the SourceC case with a target other than GTT_SIM_ETPU, since
            // every other case returns directly.
            return BuildTool.None;
        }
    }
}
