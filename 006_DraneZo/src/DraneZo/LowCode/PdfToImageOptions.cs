using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Base options for image conversion. There is one input list and exactly one output slot,
    /// which holds the output folder or null.
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        readonly List<IDataSource> m_inputs;
        List<IDataSource> m_outputs;
        readonly string m_operationName;
        protected const int defaultOutputImageResolution = 300;
        protected const int defaultOutputImageJpegQuality = 100;
        private List<int> pageList;
        private int outputResolution;

        internal abstract DraneZo.Devices.PageDevice CreatePageDevice();


        internal PdfToImageOptions()
        {
            m_inputs = new List<IDataSource>();
            m_outputs = new List<IDataSource>();
            // The slot starts as null so that Outputs[0] always exists. Null there means results
            // are returned as streams.
            m_outputs.Add(null);
        }

        /// <summary>
        /// Gets the datasets for processing
        /// <br/>By default it is empty
        /// </summary>
        public List<IDataSource> Inputs
        {
            get
            {
                return m_inputs;
            }
        }

        /// <summary>
        /// Adds a new input dataset
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Adds a new output dataset
        /// </summary>
        /// <exception cref="System.ArgumentException">Stream is not supported as output format for conversion from PDF. Use file path instead.</exception>
        public void AddOutput(IDataSource saveDataSource)
        {
            // Only a folder path is accepted. GetOutputFolder casts the slot to FileDataSource.
            if (saveDataSource is StreamDataSource)
            {
                throw new ArgumentException("Stream is not supported as output format for conversion from PDF. Use file path instead.");
            }

            // This replaces the single slot, so a later call overrides an earlier one.
            m_outputs[0] = saveDataSource;
        }


        /// <summary>
        /// Gets the name of the operation
        /// <br/>Options are used as plugin parameters. This name should
        /// <br/>be matching plugin name in XML configuration
        /// </summary>
        public virtual string OperationName
        {
            get
            {
                // m_operationName is never assigned here, so the base returns null unless a
                // subclass overrides it.
                return m_operationName;
            }
        }

        /// <summary>
        /// Gets the output datasets
        /// <br/>By default it is empty
        /// </summary>
        public List<IDataSource> Outputs
        {
            get
            {
                return m_outputs;
            }
        }

        /// <summary>
        /// Only subclasses that produce one multi-page TIFF return true, and their device must then
        /// be a TiffDevice.
        /// </summary>
        internal virtual bool IsMultiPageTiff()
        {
            return false;
        }

        internal FileDataSource GetOutputFolder()
        {
            return (FileDataSource)m_outputs[0];
        }

        public ImageConversionMode ConversionMode
        {
            get { return ImageConversionMode.None; }
        }
        public enum ImageConversionMode
        {
            /// <summary>
            /// Simple conversion of each page
            /// <br/> Inputs: PDF file or stream with pages which will be converted to image separatly
            /// <br/> Outputs: Image file or stream
            /// </summary> 
            None
        }

        /// <summary>
        /// Null or empty selects all pages. Entries are 1-based and are checked against the page
        /// count when processing.
        /// </summary>
        public List<int> PageList
        {
            get { return pageList; }
            set { pageList = value; }
        }

        /// <summary>
        /// Zero or a negative value falls back to 300 DPI in PngOptions.
        /// </summary>
        public int OutputResolution
        {
            get { return outputResolution; }
            set { outputResolution = value; }
        }
    }

}
