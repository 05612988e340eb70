using System;
using System.Collections.Generic;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Base options class for Conversion to image (Escpecially to JPEG and PNG).
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, IDataInputHost, IHasOutputs
    {
        #region Fields

        /// <summary>Contains used inouts.</summary>
        private readonly List<IDataSource> _inputs;

        /// <summary>Contains used outputs.</summary>
        private List<IDataSource> _outputs;

        /// <summary>Contains name of operation.</summary>
        private readonly string _operationName;

        #region const

        /// <summary>ptional parameter Image resulution (Default : 300 dpi).</summary>
        protected const int defaultOutputImageResolution = 300;

        /// <summary>Optional parameter JPEG compression quality (acceptable range is in the interval [0,100], default = 100).</summary>
        protected const int defaultOutputImageJpegQuality = 100;
        #endregion

        /// <summary>list of page indexes for convert to JPEGImage.</summary>
        private List<int> _pageList;

        /// <summary>
        /// Image resulution.
        /// </summary>
        private int _outputResolution;
        #endregion

        #region Constructor
        /// <summary>
        /// Create instance of PdfToImageOptions.
        /// </summary>
        internal PdfToImageOptions()
        {
            // Inputs start empty. At processing time PdfToImage requires exactly one.
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
            // Outputs always holds exactly one slot. Null there means there is no output folder,
            // and images are returned as memory streams.
            _outputs.Add(null);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the list of input files.
        /// </summary>
        public List<IDataSource> Inputs { get => _inputs; }

        /// <summary>
        /// Add input data source.
        /// </summary>
        /// <param name="dataSource">Data source to add.</param>
        public void AddInput(IDataSource dataSource)
        {
            // No check is made here. An input count other than one is rejected only when
            // processing starts.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Add output data source.
        /// </summary>
        /// <param name="saveDataSource">Data source to save.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="saveDataSource"/> is StreamDataSource.</exception>
        public void AddOutput(IDataSource saveDataSource)
        {
            // Only a folder-style output is allowed, because each page or merged file gets a path
            // built inside it. Streams are rejected.
            if (saveDataSource is StreamDataSource)
                throw new ArgumentException(CreateOperationResult.SaveDataSourceIsNotStream);

            // This replaces the single slot, so a second call overrides the first.
            _outputs[0] = saveDataSource;
        }

        /// <summary>
        /// Get name of operation.
        /// </summary>
        public virtual string OperationName { get => _operationName; }

        /// <summary>
        /// Gets the list of output data sources.
        /// </summary>
        public List<IDataSource> Outputs { get => _outputs; }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Gets the device that renders pages to images.
        /// </summary>
        /// <returns>Page device.</returns>
        internal abstract PageDevice GetPdfDevice();

        /// <summary>
        /// Check if images may be saved as one file (mainly for tiff).
        /// </summary>
        /// <returns>True if images are multi page.</returns>
        internal virtual bool MergePagesToSingleFile()
        {
            // The default is false. Returning true commits the subclass to a TiffDevice, since
            // Load casts the device to one.
            return false;
        }
        /// <summary>
        /// Get output file data source.
        /// </summary>
        /// <returns>Stored output file data source.</returns>
        internal FileDataSource GetOutputFolder()
        {
            // This is a direct cast. A source that is neither null nor a FileDataSource throws
            // InvalidCastException here.
            return (FileDataSource)_outputs[0];
        }
        #endregion

        #region internal properties

        /// <summary>
        /// Gets conversion mode.
        /// </summary>
        /// <value>The conversion mode <see cref="ImageConversionMode">ImageConversionMode</see>.</value>
        public ImageConversionMode ConversionMode { get; } = ImageConversionMode.None;

        /// <summary>
        /// Gets or sets list of pages to convert.
        /// </summary>
        /// <value>The list of page indexes for convert to JPEG image.</value>
        public List<int> PageList
        {
            // Holds 1-based page numbers. Null or empty selects all pages.
            get => _pageList;
            set => _pageList = value;
        }

        /// <summary>
        /// Gets or sets output image resolution.
        /// </summary>
        /// <value>The optional parameter Image resulution (Default : 300 (defaultOutputImageResolution)).</value>
        public int OutputResolution 
        { 
            // The field starts at 0. Values of zero or below are replaced by the 300 dpi default
            // when the device is created.
            get => _outputResolution; 
            set => _outputResolution = value; 
        }
        #endregion internal properties

        /// <summary>
        /// Defines image conversion modes.
        /// </summary>
        public enum ImageConversionMode
        {
            /// <summary>
            /// No special mode.
            /// </summary>
            None = 0
        }
    }
}
