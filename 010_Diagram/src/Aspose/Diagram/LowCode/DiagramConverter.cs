using System;
using System.IO;

namespace Aspose.Diagram.LowCode
{
    /// <summary>
    /// Provides methods for converting diagram.
    /// </summary>
    public class DiagramConverter
    {
        /// <summary>
        /// Private constructor: the class only exposes static Process methods and is never
        /// instantiated.
        /// </summary>
        private DiagramConverter()
            : base()
        {
        }


        /// <summary>
        /// Converts visio diagram into some other format. Uses default WordProcessing save options.
        /// </summary>
        /// <param name="templateFile">Path and name for loaded template diagram.</param>
        /// <param name="resultFile">Path and name for result WordProcessing diagram.</param>
        public static void Process(String templateFile, String resultFile)
        {
            LowCodeLoadOptions loadOptions = new LowCodeLoadOptions();
            loadOptions.InputFile = templateFile;

            LowCodeSaveOptions saveOptions = new LowCodeSaveOptions();
            saveOptions.OutputFile = resultFile;

            // A plain file path on both sides means both formats come from the file extensions.
            DiagramConverter.Process(loadOptions, saveOptions);
        }

        /// <summary>
        /// Converts Visio diagram into some other format.
        /// </summary>
        /// <param name="loadOptions">Contains all the options required to load Visio diagram.</param>
        /// <param name="saveOptions">Contains all the options required to save Visio diagram.</param>
        public static void Process(LowCodeLoadOptions loadOptions, LowCodeSaveOptions saveOptions)
        {
            // The diagram is loaded before the formats are checked, so a bad input path fails here
            // even when the target format would also be rejected.
            Diagram diagram = loadOptions.CreateDiagram();
            // For a file target the extension decides the format and the Vsdx argument is not
            // used; for a stream target the SaveFormat property decides.
            SaveFileFormat saveFormat = saveOptions.ResolveFormat(SaveFileFormat.Vsdx);

            // The default passed to DetectFormat is ignored on both paths, since a file uses its
            // extension and a stream is sniffed from its header.
            if (!IsSourceVisioDiagram(loadOptions.DetectFormat(LoadFileFormat.Vsd)) || !IsTargetOfficeDiagram(saveFormat))
            {
                LowCodeSaveOptions.ThrowUnsupportedFormat(@"Your saveOptions's SaveFormat must present an WordProcessing format to call this  method. If you need to convert several diagrams to different formats, then you must to call this method several times. ");
            }

            // When the target is a file with a null or empty path, SaveDiagram returns without
            // writing anything.
            saveOptions.SaveDiagram(diagram, saveFormat);
        }

        /// <summary>
        /// Vdw is a known load format but is rejected here along with any unknown format.
        /// </summary>
        private static bool IsSourceVisioDiagram(LoadFileFormat format)
        {
            switch (format)
            {
                case LoadFileFormat.Vdx:
                case LoadFileFormat.Vsd:
                case LoadFileFormat.Vsx:
                case LoadFileFormat.Vss:
                case LoadFileFormat.Vtx:
                case LoadFileFormat.Vst:
                case LoadFileFormat.Vsdx:
                case LoadFileFormat.Vstx:
                case LoadFileFormat.Vssx:
                case LoadFileFormat.Vsdm:
                case LoadFileFormat.Vssm:
                case LoadFileFormat.Vstm:
                    return true;
                case LoadFileFormat.Vdw:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pdf and every other non-Visio save format fall to default and make Process throw.
        /// </summary>
        private static bool IsTargetOfficeDiagram(SaveFileFormat format)
        {
            switch (format)
            {
                case SaveFileFormat.Vdx:
                case SaveFileFormat.Vsx:
                case SaveFileFormat.Vtx:
                case SaveFileFormat.Vsdx:
                case SaveFileFormat.Vstx:
                case SaveFileFormat.Vssx:
                case SaveFileFormat.Vsdm:
                case SaveFileFormat.Vssm:
                case SaveFileFormat.Vstm:
                case SaveFileFormat.Vsd:
                case SaveFileFormat.Vss:
                case SaveFileFormat.Vst:
                    return true;

                default:
                    return false;
            }
        }
    }
}
