/*
 * Conversion options for saving as a Word document that keep a DocSaveOptions object in step with
 * the chosen save format and recognition mode. The second constructor and both property setters go
 * through ApplySaveFormat and ApplyConversionMode. Those methods store the public value and
 * translate it into the matching DocSaveOptions setting.
 */
namespace DraneZo.LowCode
{
    public sealed class PdfToDocOptions : PdfConverterOptions
    {
        private DocSaveOptions docSaveOptions;
        private SaveFormat saveFormat;
        private ConversionMode conversionMode;

        public PdfToDocOptions()
        {
            docSaveOptions = new DocSaveOptions();
            saveFormat = DraneZo.LowCode.SaveFormat.Doc;
            conversionMode = DraneZo.LowCode.ConversionMode.TextBox;
        }

        public PdfToDocOptions(SaveFormat format, ConversionMode mode)
        {
            docSaveOptions = new DocSaveOptions();
            ApplySaveFormat(format);
            ApplyConversionMode(mode);
        }

        /// <summary>
        /// Returns the live instance, so later changes to SaveFormat or ConversionMode show up in
        /// it.
        /// </summary>
        internal DocSaveOptions GetDocSaveOptions()
        {
            return docSaveOptions;
        }

        public SaveFormat SaveFormat
        {
            get
            {
                return saveFormat;
            }
            set
            {
                ApplySaveFormat(value);
            }
        }

        public ConversionMode ConversionMode
        {
            get
            {
                return conversionMode;
            }
            set
            {
                ApplyConversionMode(value);
            }
        }

        public override string OperationName
        {
            get
            {
                return ResourceStrings.GetString(1580932569);
            }
        }

        private void ApplySaveFormat(SaveFormat format)
        {
            // The value is stored before the switch, so a format other than Doc or DocX is
            // reported by SaveFormat while the DocSaveOptions format stays as it was.
            saveFormat = format;
            switch (format)
            {
                case DraneZo.LowCode.SaveFormat.Doc:
                    docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
                    break;
                case DraneZo.LowCode.SaveFormat.DocX:
                    docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
                    break;
            }
        }

        private void ApplyConversionMode(ConversionMode mode)
        {
            // Same pattern as ApplySaveFormat: TextBox, Flow and EnhancedFlow each map to the
            // recognition mode of like name, and any other value only updates the stored field.
            conversionMode = mode;
            switch (mode)
            {
                case DraneZo.LowCode.ConversionMode.TextBox:
                    docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                    break;
                case DraneZo.LowCode.ConversionMode.Flow:
                    docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                    break;
                case DraneZo.LowCode.ConversionMode.EnhancedFlow:
                    docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                    break;
            }
        }
    }
}
