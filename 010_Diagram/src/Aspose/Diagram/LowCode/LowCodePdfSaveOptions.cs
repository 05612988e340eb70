using System;

namespace Aspose.Diagram.LowCode
{
    /// <summary>
    /// This class extends settings for PDF format that can be use to save diagram.
    /// </summary>
    public class LowCodePdfSaveOptions : LowCodeSaveOptions
    {
        /// <summary>
        /// Stays null unless set; when null, PdfConverter saves with the plain Pdf format.
        /// </summary>
        private Aspose.Diagram.Saving.PdfSaveOptions pdfSaveOptions = null;

        /// <summary>
        /// Initializes a new instance of the LowCodePdfSaveOptions class.
        /// </summary>
        public LowCodePdfSaveOptions()
        {
        }

        internal override LowCodeSaveOptions Clone()
        {
            return new LowCodePdfSaveOptions();
        }

        /// <summary>
        /// Kind 1 tells PdfConverter it can cast to LowCodePdfSaveOptions and read PdfOptions.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override Int32 GetSaveKind()
        {
            return 1;
        }


        /// <summary>
        /// Always reports Pdf. Setting any other value throws, and setting Pdf has no effect.
        /// </summary>
        public override SaveFileFormat SaveFormat
        {
            get
            {
                return SaveFileFormat.Pdf;
            }
            set
            {
                if (value != SaveFileFormat.Pdf)
                {
                    LowCodeSaveOptions.ThrowUnsupportedFormat(@"For LowCodePdfSaveOptions the SaveFormat must have SaveFileFormat.Pdf value.");
                }
            }
        }


        /// <summary>
        /// Gets or sets PdfSaveOptions object. This field holds save options for PDF format. By default this field is null and 
        /// you can overwrite it setting some value.
        /// </summary>
        public Aspose.Diagram.Saving.PdfSaveOptions PdfOptions
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.pdfSaveOptions;
            }

            [System.Diagnostics.DebuggerHidden]
            set
            {
                this.pdfSaveOptions = value;
            }
        }

    }
}
