using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Integration.Heic;
using GalnoRas.Conversion.Integration.Ocr;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents optional parameters used to describe load options for different file types
    /// </summary>
    [Serializable]
    public sealed partial class RasterImageLoadOptions : BaseImageLoadOptions
    {
        /// <summary>
        /// The OCR flag turns true only once a non-null connector has been set, and nothing shown
        /// ever sets it back to false.
        /// </summary>
        private bool ocrEnabled;
        private IOcrConnector ocrConnector;
        private IHeicConnector heicConnector;

        /// <summary>
        /// Initializes a new instance of the <see cref="RasterImageLoadOptions"></see> class.
        /// </summary>
        public RasterImageLoadOptions()
        {
            // Vectorization options start as a fresh instance, so callers can change their
            // settings without a null check.
            VectorizationOptions = new VectorizationOptions();
        }

        /// <summary>
        /// Gets or sets the format of conversion.
        /// </summary>
        public new ImageFileType Format
        {
            get { return base.Format; }
            set { base.Format = value; }
        }

        // store value if connector is assigned or not
        internal bool IsOcrEnabled()
        {
            // This reports whether SetOcrConnector has received a non-null connector.
            return ocrEnabled;
        }

        // set internal property for Ocr usage flag indicating
        // that connector was set
        private void SetOcrEnabled(bool value)
        {
            ocrEnabled = value;
        }

        /// <summary>
        /// Gets the OCR connector to use embedded text extraction from scanned documents during conversions.
        /// </summary>
        internal IOcrConnector GetOcrConnector()
        {
            return ocrConnector;
        }

        // Set internal property for the OCR connector
        private void AssignOcrConnector(IOcrConnector value)
        {
            ocrConnector = value;
        }

        /// <summary>
        /// Sets the OCR connector to use that will extract embedded text from scanned documents during conversions.
        /// </summary>
        /// <param name="ocrConnector">Implementation of the IOcrConnector interface.</param>
        public void SetOcrConnector(IOcrConnector ocrConnector)
        {
            // A null argument is ignored, which leaves both the connector and the enabled flag as
            // they were.
            if (ocrConnector == null) return;

            // store value
            AssignOcrConnector(ocrConnector);
            // set flag to use OCR
            SetOcrEnabled(true);
        }

        ///<summary>
        /// Gets or sets options that will be used in vectorization procedure.
        /// </summary>
        public VectorizationOptions VectorizationOptions { get; set; }

        /// <summary>
        /// This returns null until SetHeicConnector has been called with a non-null connector.
        /// </summary>
        internal IHeicConnector GetHeicConnector()
        {
            return heicConnector;
        }

        // Set internal property for the HEIC connector
        private void AssignHeicConnector(IHeicConnector value)
        {
            heicConnector = value;
        }

        /// <summary>
        /// Sets the Heic connector that will be automaticaly converts .heic images to required format.
        /// </summary>
        /// <param name="heicConnector">Implementation of the IHeicConnector interface.</param>
        public void SetHeicConnector(IHeicConnector heicConnector)
        {
            // A null argument is ignored, and in that case Format is not changed either.
            if (heicConnector == null) return;

            // Setting a HEIC connector switches Format to Heic, overwriting any format set before.
            Format = ImageFileType.Heic;
            AssignHeicConnector(heicConnector);
        }

        /// <summary>
        /// Gets or sets a value the rectangle area to crop when resizing.
        /// </summary>
        public Rectangle CropArea { get; set; }

        /// <inheritdoc />
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Only Format and CropArea take part in value equality. The connectors and
            // VectorizationOptions do not.
            yield return Format;
            yield return CropArea;
        }
    }
}
