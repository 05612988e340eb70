using System;
using System.IO;

namespace Aspose.Diagram.LowCode
{
    /// <summary>
    /// This class presents options for loading diagram.
    /// </summary>
    /// <remarks>This is a low-code approach to manipulating Visio diagrams. The complete list of classes and methods you can find in Aspose.Diagram.dll assembly.
    /// To manage Visio diagram load options, please, use more complete methods of <see cref="DiagramConverter"/>, <see cref="PdfConverter"/> classes.</remarks>
    public class LowCodeLoadOptions
    {
        /// <summary>
        /// Chooses the source: true reads InputData, false reads InputPath. The InputFile and
        /// InputStream setters keep it in step.
        /// </summary>
        internal bool UsingStream = false;

        // The path to diagram file.
        internal string InputPath = null;

        // Diagram stream.
        internal Stream InputData = null;

        /// <summary >
        /// Initializes a new instance of the LowCodeLoadOptions class.
        /// </summary>
        public LowCodeLoadOptions()
        {
        }

        /// <summary>
        /// Copies references only, so the copy shares the same stream object as the source.
        /// </summary>
        internal virtual void CopyFrom(LowCodeLoadOptions options)
        {
            UsingStream = options.UsingStream;
            InputPath = options.InputPath;
            InputData = options.InputData;
        }

        /// <summary>
        /// Returns a new default instance and does not copy this object's input settings.
        /// </summary>
        internal virtual LowCodeLoadOptions Clone()
        {
            return new LowCodeLoadOptions();
        }

        internal Diagram CreateDiagram()
        {
            // Only a file source with no path is rejected here; a stream source with a null stream
            // is not checked.
            if (!this.UsingStream && String.IsNullOrEmpty(this.InputPath))
            {
                LowCodeLoadOptions.ThrowInputMissing();
            }

            LoadOptions loadOptions = new LoadOptions();
            // Prepare diagram.
            loadOptions.LoadFormat = DetectFormat(LoadFileFormat.Vsd);
            // If the file will be loaded from disk.
            if (!this.UsingStream)
            {
                // Loads the diagram.
                return new Diagram(this.InputPath, loadOptions);
            }

            // Loads the diagram in stream.
            return new Diagram(this.InputData, loadOptions);
        }

        internal LoadFileFormat DetectFormat(LoadFileFormat loadFormat)
        {
            LoadFileFormat format = loadFormat;
            // Same as !UsingStream: a file source is typed by its extension alone, and its
            // contents are not read.
            if (!this.UsingStream == true)
            {
                format = FileFormatUtil.GetLoadFormatByExtension(Path.GetExtension(this.InputPath));
                return format;
            }

            // Detection reads the header and then rewinds, so the stream must be seekable.
            if (InputData.CanSeek == false)
            {
                DiagramErrors.ThrowDiagramError(
                    LocalizedStrings.Lookup("To get Visio diagram file format this stream must support Seek method."));
            }

            // Rewinds first so the header bytes are read from the start whatever the caller's
            // position was.
            this.InputData.Seek(0, System.IO.SeekOrigin.Begin);

            byte[] bytes = BinaryConverter.ReadEightBytes(this.InputData);
            // A compound-file header only counts as Vsd when the stream is longer than 512 bytes;
            // shorter streams fall through to the OOXML test.
            if (((this.InputData.Length > 512)) && (BinaryConverter.IsCompoundFile(bytes)))
            {
                format = LoadFileFormat.Vsd;
            }
            else if (ValueChecks.IsOOXMLDiagram(this.InputData))
            {
                format = LoadFileFormat.Vsdx;
            }
            else
            {
                // Anything that is neither compound nor OOXML is treated as XML (Vdx), so unknown
                // content fails later during loading.
                format = LoadFileFormat.Vdx;
            }

            return format;
        }

        public string InputFile
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.InputPath;
            }

            [System.Diagnostics.DebuggerHidden]
            set
            {
                this.InputPath = value;
                // Setting a path switches to file input. Setting null keeps the stream mode only
                // when a stream is already held.
                if (value != null)
                {
                    this.UsingStream = false;
                }
                else
                {
                    if (this.UsingStream == false && this.InputData != null)
                    {
                        this.UsingStream = true;
                    }
                }
            }
        }

        public Stream InputStream
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.InputData;
            }

            [System.Diagnostics.DebuggerHidden]
            set
            {
                this.InputData = value;
                // Setting a stream switches to stream input. Setting null falls back to file input
                // when a path is held.
                if (value != null)
                {
                    this.UsingStream = true;
                }
                else
                {
                    if (this.UsingStream == true && this.InputPath != null)
                    {
                        this.UsingStream = false;
                    }
                }
            }
        }

        internal static void ThrowInputMissing()
        {
            throw new DiagramException(StringTable.GetString2(-231361585));
        }
    }
}
