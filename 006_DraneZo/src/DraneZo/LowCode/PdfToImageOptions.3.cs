using System;
using System.Collections.Generic;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for converting Pdf document to image
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private readonly List<IDataSource> _inputs;
        /// <summary>
        /// Always holds exactly one slot: index 0 is the output directory, or null when none was
        /// added.
        /// </summary>
        private List<IDataSource> _outputs;
        
        /// <summary>
        /// List of documents conversion
        /// </summary>
        public List<IDataSource> Inputs => _inputs;

        private readonly string operationName;
        /// <summary>
        /// Resolution used when OutputResolution is zero or negative.
        /// </summary>
        protected const int defaultOutputImageResolution =
            300;

        protected const int defaultOutputImageJpegQuality =
            100;

        internal PdfToImageOptions()
        {
            _inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
            // The null placeholder lets AddOutput assign index 0 and GetOutputDirectory read it
            // without a bounds check.
            _outputs.Add(null);
        }


        /// <summary>
        /// Add source documents for converting
        /// <remarks>Should be added only one input document</remarks>
        /// </summary>
        /// <param name="dataSource">Input document</param>
        public void AddInput(IDataSource dataSource)
        {
            // Several inputs are accepted here, but processing throws unless there is exactly one.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Add destination document for converting
        /// <remarks>Should be added only one input document</remarks>
        /// </summary>
        /// <param name="saveDataSource">Output document</param>
        /// <exception cref="ArgumentException">
        /// Throwed if output is stream
        /// </exception>
        public void AddOutput(IDataSource saveDataSource)
        {
            // Only file sources are allowed. A later call replaces the earlier one, and null
            // passes the check and restores memory output.
            if ((saveDataSource) is StreamDataSource)
                throw new ArgumentException("Stream output not allowed");
            _outputs[0] = saveDataSource;
        }


        /// <summary>
        /// Name of converting operation
        /// </summary>
        public virtual string OperationName
        {
            get { return operationName; }
        }


        /// <summary>
        /// List of documents saving
        /// </summary>
        public List<IDataSource> Outputs => _outputs;

        /// <summary>
        /// Each format supplies the device that renders its pages.
        /// </summary>
        abstract internal PageDevice CreatePageDevice();

        /// <summary>
        /// Whether all pages are saved into a single output
        /// </summary>
        internal virtual bool UseSingleOutputFile()
        {
            // Subclasses that return true must create a TiffDevice.
            return false;
        }

        internal FileDataSource GetOutputDirectory()
        {
            // Null when no output was added; otherwise the cast expects the FileDataSource stored
            // by AddOutput.
            return (FileDataSource)_outputs[0];
        }

        #region ImageOptions

        /// <summary>
        /// Image convertion options
        /// </summary>
        public enum ImageConversionMode
        {
            None,
        }

        /// <summary>
        /// Image convertion options <see cref="ImageConversionMode"/>
        /// </summary>
        public ImageConversionMode ConversionMode
        {
            get { return ImageConversionMode.None; }
        }

        /// <summary>
        /// 1-based page numbers; null or empty selects all pages.
        /// </summary>
        private List<int> pageList;

        /// <summary>
        /// List of page index for converting
        /// </summary>
        public List<int> PageList
        {
            get { return pageList; }
            set { pageList = value; }
        }

        /// <summary>
        /// Defaults to 0, which makes the device fall back to defaultOutputImageResolution.
        /// </summary>
        private int outputResolution;

        /// <summary>
        /// Converts image resolution
        /// </summary>
        public int OutputResolution
        {
            get { return outputResolution; }
            set { outputResolution = value; }
        }

        #endregion
    }
}
