/*
 * Base options for image conversion: they collect input sources, keep a single output slot for a
 * target folder, and carry the page list and resolution. Subclasses create the page device and may
 * report multi-page output. The output list starts with one null entry, so GetOutputFolder returns
 * null until AddOutput stores a folder, and that switches PdfToImage from memory streams to files.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public abstract class PdfToImageOptions : IPluginOptions, IInputProvider, IOutputProvider
    {
        public enum ImageConversionMode
        {
            None
        }

        /// <summary>
        /// Default output image resolution
        /// </summary>
        protected const int defaultOutputImageResolution = 300;

        /// <summary>
        /// Default JPEG output image quality
        /// </summary>
        protected const int defaultOutputImageJpegQuality = 100;

        private readonly List<IDataSource> _inputDataSources = new List<IDataSource>();
        /// <summary>
        /// The list always holds exactly one element; AddOutput replaces it instead of appending.
        /// </summary>
        private List<IDataSource> _outputDataSources = new List<IDataSource>() { null };

        readonly string operationName;

        internal abstract Devices.PageDevice CreatePageDevice();

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfToImageOptions" /> class.
        /// </summary>
        internal PdfToImageOptions()
        {
        }

        public List<IDataSource> Inputs { get { return _inputDataSources; } }

        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        public void AddOutput(IDataSource saveDataSource)
        {
            // Stream sources are refused here, so only non-stream sources can take the output
            // slot.
            if (saveDataSource is StreamDataSource)
                throw new ArgumentException("Save to stream is not supported yet");
            _outputDataSources[0] = saveDataSource;
        }

        public virtual string OperationName { get { return operationName; } }

        public List<IDataSource> Outputs { get { return _outputDataSources; } }

        virtual internal bool SupportsMultiPageOutput() { return false; }

        internal FileDataSource GetOutputFolder()
        {
            // Returns null until AddOutput has stored a source.
            return (FileDataSource)_outputDataSources[0];
        }

        public ImageConversionMode ConversionMode
        {
            get { return ImageConversionMode.None; }
        }

        public List<int> PageList
        {
            set; get;
        }

        /// <summary>
        /// Zero or a negative value means the subclass default; PngOptions then uses 300.
        /// </summary>
        public int OutputResolution
        {
            set; get;
        }
    }
}
