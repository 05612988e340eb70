using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Base class for pdf organisation operations (join, split, page extraction/deletion,...)
    /// </summary>
    public class OrganizerBaseOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        /// <summary>
        /// List of input data sources. Data sources can be both stream or file-based.
        /// </summary>
        /// <value>
        /// Input data sources
        /// </value>
        public List<IDataSource> Inputs { get => inputs; }

        /// <summary>
        /// Add next data source to the list of input data sources
        /// </summary>
        /// <param name="dataSource">
        /// Data source to be added to the list of input data sources
        /// </param>
        public void AddInput(IDataSource dataSource)
        {
            // Entries are appended in call order, and duplicates or nulls are not rejected, so an
            // input's position is the index that the index-based helpers below refer to.
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// List of output data sources. Results of the operation will be stored in data sources from this list.
        /// Data sources can be both stream or file-based.
        /// </summary>
        /// <value>
        /// Output data sources
        /// </value>
        public List<IDataSource> Outputs { get => outputs; }

        /// <summary>
        /// Add data source to the list of output data sources
        /// </summary>
        /// <param name="saveDataSource">
        /// Data source to be added
        /// </param>
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// If this set to true all streams of input data sources will be closed 
        /// </summary>
        /// <value>
        /// Close input streams or not.
        /// </value>
        public bool CloseInputStreams { get => closeInputStreams; set => closeInputStreams = value; }

        /// <summary>
        /// If this set to true all streams of output data sources will be closed 
        /// </summary>
        /// <value>
        /// Close output streams or not.
        /// </value>
        public bool CloseOutputStreams { get => closeOutputStreams; set => closeOutputStreams = value; }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create or derive from
        /// these options. Both close flags start as true.
        /// </summary>
        internal OrganizerBaseOptions() : base()
        {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
            CloseInputStreams = true;
            CloseOutputStreams = true;
        }

        /// <summary>
        /// password may be null, as LoadDocuments passes. The open options are applied after
        /// construction, to the already opened document.
        /// </summary>
        internal Document LoadDocument(Stream input, ConversionMode2 openOptions, string password)
        {
            var doc = new Document(input, password);
            doc.InitOptions(openOptions);
            return doc;
        }

        /// <summary>
        /// Every document is opened without a password. The result has one slot per stream, in the
        /// same order, and an empty array gives an empty result.
        /// </summary>
        internal Document[] LoadDocuments(Stream[] input, ConversionMode2 openOptions)
        {
            var result = new Document[input.Length];
            for (int i = 0; i < input.Length; i++)
            {
                result[i] = LoadDocument(input[i], openOptions, null);
            }
            return result;
        }

        /// <summary>
        /// Null entries are skipped by DisposeStream. Streams taken from Stream data sources are
        /// the caller's own objects, so disposing them closes those streams too.
        /// </summary>
        internal void DisposeStreams(Stream[] input)
        {
            foreach (var i in input) 
                DisposeStream(i);
        }

        internal void DisposeStream(Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }

        private readonly List<IDataSource> inputs;
        private readonly List<IDataSource> outputs;
        private bool closeInputStreams;
        private bool closeOutputStreams;

        /// <summary>
        /// The data source is read from inOpts, not from this instance's Inputs. A file source gets
        /// a new read-only stream on each call, which the caller must dispose. A stream source
        /// returns the stored stream itself.
        /// </summary>
        internal Stream GetInputStreamAt(int index, IInputOptions inOpts)
        {
            switch (inOpts.Inputs[index].DataType)
            {
                case DataType.File:
                    return File.OpenRead(((FileDataSource)inOpts.Inputs[index]).Path);
                case DataType.Stream:
                    return ((StreamDataSource)inOpts.Inputs[index]).Data;
            }
            throw new ArgumentException("Unknown Data Type");
        }

        /// <summary>
        /// index must be valid in outCollection.Outputs. For a stream output the given str is
        /// recorded. For a file output only the path is recorded and str is not used.
        /// </summary>
        internal void AddOutputResult(ResultContainer result, IOutputOptions outCollection, Stream str, int index)
        {
            IOperationResult ored = null;
            var dataSource = outCollection.Outputs[index];
            switch (dataSource.DataType)
            {
                case DataType.File:
                    ored = new FileResult(((FileDataSource)dataSource).Path);
                    break;

                case DataType.Stream:
                    ored = new StreamResult(str);
                    break;
            }

            result.ResultCollection.Add(ored);
        }

        internal Stream GetInputStream(IDataSource dataSource)
        {
            switch (dataSource.DataType)
            {
                case DataType.File:
                    return File.OpenRead(((FileDataSource)dataSource).Path);
                case DataType.Stream:
                    return ((StreamDataSource)dataSource).Data;
            }
            throw new ArgumentException("Unknown Data Type");
        }

        /// <summary>
        /// Streams are returned one per input, in list order. If opening a file throws partway, the
        /// exception propagates and the streams opened before it are not returned to the caller.
        /// </summary>
        internal Stream[] GetInputStreams()
        {
            var input = new Stream[Inputs.Count];
            try
            {
                for (int i = 0; i < Inputs.Count; i++)
                {
                    input[i] = GetInputStream(Inputs[i]);
                }
            }
            catch
            {
                for (int j = 0; j < Inputs.Count; j++)
                {
                    if (input[j] != null && Inputs[j].DataType == DataType.File)
                        DisposeStream(input[j]);
                }
                throw;
            }
            return input;
        }

        /// <summary>
        /// File.Create creates the file or truncates an existing one to zero length. A stream
        /// output returns the caller's stream as is, without touching its position.
        /// </summary>
        internal Stream CreateOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    return File.Create(((FileDataSource)Outputs[index]).Path);
                case DataType.Stream:
                    return ((StreamDataSource)Outputs[index]).Data;
            }
            throw new ArgumentException("Unknown Data Type");
        }
    }
}
