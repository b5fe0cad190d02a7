/*
 * Holds fixed text used across the application: mount codes, per-maker path segments, the app
 * name, export and version placeholders, file dialog filter pieces and button captions. Every
 * member is a static readonly field, so no instance is needed to read them.
 */
namespace LensUtility.Models
{
    class StringDefines
    {
        public StringDefines()
        {
        }
        public static readonly string MountType_SE = "SE";
        public static readonly string MountType_RF = "RF";
        public static readonly string MountType_Z = "Z";
        public static readonly string MountType_X = "X";

        /// <summary>
        /// Each segment begins and ends with a slash, so it can be placed between two path parts
        /// without adding separators.
        /// </summary>
        public static readonly string CameraMakerPrefix_SO = "/sony_e/";
        public static readonly string CameraMakerPrefix_CA = "/canon_rf/";
        public static readonly string CameraMakerPrefix_NI = "/nikon_z/";
        public static readonly string CameraMakerPrefix_FU = "/fujifilm_x/";

        public static readonly string AppName = "DALMEVO Lens Utility";
        public static readonly string DefaultExportFileSuffix = "_export";
        public static readonly string NoVersion = "--";
        public static readonly string ModelLabel = "Model ";

        /// <summary>
        /// The pipe separates the two halves of a file dialog filter: the shown text before it and
        /// the match pattern after it.
        /// </summary>
        public static readonly string FileFormat_Csv = "(.csv)|*.csv";
        public static readonly string FileFormat_Tdat = "(.tdat)|*.tdat";
        public static readonly string FileFormat_Bin = "(.bin)|*.bin";
        public static readonly string FileFilter_Csv = "CSV file";
        public static readonly string FileFilter_Bin = "bin file";

        public static readonly string ButtonLabel_MockCheck = "Test by csv file";
        public static readonly string ButtonLabel_MainRewrite = "Main Firmware Update";
        public static readonly string ButtonLabel_VCRewrite = "VC Firmware Update";
        public static readonly string ButtonLabel_ConnectorEvaluate = "Connector test";
        public static readonly string ButtonLabel_FirmupBoot = "FRMUP BOOT";
        public static readonly string ButtonLabel_MessageTest = "MessageTest";
    }
}
