using System;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo
{
    /// <summary>
    /// Specifies options used to save PDF into EPUB format.
    /// </summary>
    public class EpubSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// The field initializer and the constructor set the same default title.
        /// </summary>
        private string _title = StringDecoder2.GetString(1580717323);

        /// <summary>
        /// The mode of content recognition.
        /// </summary>
        public RecognitionMode ContentRecognitionMode;

        /// <summary>
        /// Specifies the title of epub-document.
        /// </summary>
        public string Title
        {
            get => _title;
            set => _title = value;
        }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="EpubSaveOptions"/> class.
        /// </summary>
        public EpubSaveOptions()
        {
            // Set through the property, so a subclass reading Title sees the default from the
            // start.
            Title = StringDecoder2.GetString(1580717323);
            OutputFormat = DraneZo.SaveFormat.Epub;
        }
    
        /// <summary>
        /// Packs the recognition mode and title into the form passed to the EPUB exporter; throws
        /// if ContentRecognitionMode holds a value outside the enum.
        /// </summary>
        internal LabeledContent BuildOptions()
        {
            var labeledContent = new LabeledContent();
            labeledContent.SetContent( MapRecognitionModeToExportMode( ContentRecognitionMode ) );
            labeledContent.SetLabel( Title );
            return labeledContent;
        }
            
        private LabeledContent.ExportMode MapRecognitionModeToExportMode( RecognitionMode mode )
        {
            // Each RecognitionMode member maps one to one; a new member added to the enum must be
            // added here or saving throws.
            switch ( mode ) {
            case RecognitionMode.Flow:      return LabeledContent.ExportMode.Flow;
            case RecognitionMode.PdfFlow:   return LabeledContent.ExportMode.PDFTextFlow;
            case RecognitionMode.Fixed:     return LabeledContent.ExportMode.Fixed;
            // Reached only for values cast into the enum outside its three named members.
            default: throw new PdfException(StringDecoder2.GetString(1581079989) + mode.ToString());
            }
        }

        /// <summary>
        /// Specifies the mode of recognition.
        /// </summary>
        public enum RecognitionMode
        {
            /// <summary>
            /// Single flow paginated into epub.
            /// </summary>
            Flow,

            /// <summary>
            /// Pdf text as flow paginated into epub.
            /// </summary>
            PdfFlow,

            /// <summary>
            /// Inherit the structure fo pdf pages.
            /// </summary>
            Fixed
        }
    }
}
