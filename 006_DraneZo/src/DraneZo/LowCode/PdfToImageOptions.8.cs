using System;
using System.IO;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options of the pdf to image conversion
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        #region Private
        /// <summary>
        /// Inputs may hold any number of entries, but PdfToImage rejects any count other than one.
        /// </summary>
        readonly List<IDataSource> _inputs = new List<IDataSource>();
        readonly List<IDataSource> _outputs = new List<IDataSource>();

        internal PdfToImageOptions()
            : base()
        {
            // Slot 0 holds the output folder, and null there means images come back as streams.
            // AddOutput replaces this slot instead of appending, so the latest call wins.
            _outputs.Add(null);   
        }
        #endregion

        #region Protected

        /// <summary>
        /// Represents default value of output image resolution
        /// </summary>
        protected const int defaultOutputImageResolution = 300;

        /// <summary>
        /// Represents default value of output image jpeg quality
        /// </summary>
        protected const int defaultOutputImageJpegQuality = 100;

        #endregion

        internal abstract Devices.PageDevice InternalGetImageDevice();

        /// <summary>
        /// Returning true requires InternalGetImageDevice to return a TiffDevice, because
        /// PdfToImage casts the device to that type.
        /// </summary>
        internal virtual bool CombinesPagesIntoOneFile()
        {
            return false;
        }

        /// <summary>
        /// The cast throws InvalidCastException if slot 0 holds any data source other than
        /// FileDataSource or null.
        /// </summary>
        internal FileDataSource GetOutputFolder()
        {
            return (FileDataSource)_outputs[0];
        }

        /// <summary>
        /// Represents additional conversion options.
        /// </summary>
        public enum ImageConversionMode
        {
            /// <summary>
            /// Null option
            /// </summary>
            None
        }

        /// <summary>
        /// List of inputs
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return _inputs; }
        }

        /// <summary>
        /// Add input
        /// </summary>
        /// <param name="dataSource">Pdf document</param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Add output
        /// </summary>
        /// <param name="saveDataSource">File data source or null</param>
        public void AddOutput(IDataSource saveDataSource)
        {
            // Streams are rejected here because the image output is either a folder of files or
            // streams created internally.
            if (saveDataSource is StreamDataSource)
            {
                throw new System.ArgumentException("Saving to the actual output stream is unsupported by the pdf to image conversion operation type");
            }

            _outputs[0] = saveDataSource;
        }

        /// <summary>
        /// Represents output type of conversion operation
        /// </summary>
        public virtual string OperationName
        {
            // Subclasses override this to return a fixed name.
            get { return operationName; }
        }

        private string operationName;

        /// <summary>
        /// Output data source list. In pdf to image conversion process the output data source is always one
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return _outputs; }
        }

        /// <summary>
        /// Represents image conversion mode
        /// </summary>
        public ImageConversionMode ConversionMode
        {
            get { return ImageConversionMode.None; }
        }

        /// <summary>
        /// Page numbers are 1-based. Null or empty selects all pages.
        /// </summary>
        private List<int> pageList;
        /// <summary>
        /// The list of pages to get from the input PDF files
        /// </summary>
        public List<int> PageList
        {
            get { return pageList; }
            set { pageList = value; }
        }

        /// <summary>
        /// Output image resolution. Default value is 300
        /// </summary>
        public int OutputResolution
        {
            // Unset means 0. PngOptions treats zero or a negative value as
            // defaultOutputImageResolution (300).
            get;set;
        }
    }
}
