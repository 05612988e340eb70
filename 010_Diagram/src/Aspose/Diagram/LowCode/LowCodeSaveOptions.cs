using System;
using System.IO;

namespace Aspose.Diagram.LowCode
{
    /// <summary>
    /// This class presents options that can be used to save the diagram according the options.
    /// </summary>
    /// <remarks>This is a low-code approach to manipulating Visio diagrams. The complete list of classes and methods you can find in Aspose.Diagram.dll assembly.
    /// To manage Visio diagram load options, please, use more complete methods of <see cref="PdfConverter"/>, <see cref="DiagramConverter"/>  classes.</remarks>
    public class LowCodeSaveOptions
    {
        /// <summary>
        /// True sends output to OutputData, false to OutputPath.
        /// </summary>
        internal bool WritesToStream = false;

        // The path to diagram file.
        internal string OutputPath = null;

        // Diagram stream.
        internal Stream OutputData = null;

        // Format to save loaded diagram.
        internal SaveFileFormat StoredFormat = SaveFileFormat.Pdf;

        /// <summary>
        /// Initializes a new instance of the LowCodeSaveOptions class.
        /// </summary>
        public LowCodeSaveOptions()
        {
        }

        /// <summary>
        /// Copies the target settings only; StoredFormat is not copied.
        /// </summary>
        internal virtual void CopyFrom(LowCodeSaveOptions options)
        {
            WritesToStream = options.WritesToStream;
            OutputPath = options.OutputPath;
            OutputData = options.OutputData;
        }

        internal virtual LowCodeSaveOptions Clone()
        {
            return new LowCodeSaveOptions();
        }

        /// <summary>
        /// -1 marks the base options; subclasses override this to identify themselves.
        /// </summary>
        internal virtual int GetSaveKind()
        {
            return -1;
        }

        internal virtual void SaveDiagram(Diagram diagram, SaveFileFormat format)
        {
            if (this.WritesToStream)
            {
                diagram.Save(this.OutputData, format);
            }
            else
            {
                // A file target with a null or empty path is skipped silently instead of raising
                // an error.
                if (String.IsNullOrEmpty(this.OutputPath))
                {
                    return;
                }
                diagram.Save(this.OutputPath, format);
            }
        }

        internal virtual void SaveDiagram(Diagram diagram, Aspose.Diagram.Saving.SaveOptions options)
        {
            if (this.WritesToStream)
            {
                diagram.Save(this.OutputData, options);
            }
            else
            {
                if (String.IsNullOrEmpty(this.OutputPath))
                {
                    return;
                }
                diagram.Save(this.OutputPath, options);
            }
        }


        public string OutputFile
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.OutputPath;
            }

            [System.Diagnostics.DebuggerHidden]
            set
            {
                this.OutputPath = value;
                // Setting null leaves WritesToStream as it is, unlike the load options, which fall
                // back to the other source.
                if (value != null)
                {
                    this.WritesToStream = false;
                }
            }
        }


        internal SaveFileFormat ResolveFormat(SaveFileFormat saveFormat)
        {
            SaveFileFormat format = this.SaveFormat;

            // The saveFormat argument is ignored. A file target uses its extension and a stream
            // target uses SaveFormat.
            if (this.WritesToStream == false)
            {
                format = FileFormatUtil.GetSaveFormatByExtension(Path.GetExtension(this.OutputPath));
            }
            return format;
        }

        public Stream OutputStream
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.OutputData;
            }

            [System.Diagnostics.DebuggerHidden]
            set
            {
                this.OutputData = value;
                // As with OutputFile, setting null does not switch back to file output.
                if (value != null)
                {
                    this.WritesToStream = true;
                }
            }
        }


        /// <summary>
        /// Gets or sets the format in which the diagram should be saved.
        /// </summary>
        public virtual SaveFileFormat SaveFormat
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.StoredFormat;
            }

            [System.Diagnostics.DebuggerHidden]
            set
            {
                this.StoredFormat = value;
            }
        }


        internal static void ThrowUnsupportedFormat(string str)
        {
            throw new DiagramException(
                @"Invalid save options type. To call the method you should pass " + str +
                @" In other cases, you can use the method without restricted save options types as far as possible.");
        }

        internal static void ThrowUnavailable()
        {
            throw new DiagramException(
                @"Your save options must not be null if you set OutputStream property to null. Tip: Supply some valid LowCode...SaveOptions instance or set OutputStream property.");
        }
    }
}
