/*
 * Holds the input and output lists and the stream-closing flags shared by document-level plugin
 * options. It also supplies the helpers the plugins call to turn a data source into a stream, open
 * and clean a Document, close streams and record a result. File sources become streams opened or
 * created here, while stream sources hand back the caller's own stream object. Both closing flags
 * start true, so by default the plugins dispose every stream after each input.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Base class for document-level options based on <see cref="Document"/>
    /// </summary>
    public class OrganizerBaseOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        #region Building options
        /// <summary>
        /// Exposed directly through Inputs and Outputs, so callers can add, remove or reorder
        /// entries; the plugins pair them by index.
        /// </summary>
        private List<IDataSource> m_inputs;
        private List<IDataSource> m_outputs;
        #endregion

        #region Others settings
        private bool m_needCloseInputStreams, m_needCloseOutputStreams;
        #endregion

        /// <summary>
        /// Starts with empty lists and both closing flags set to true.
        /// </summary>
        internal OrganizerBaseOptions()
        {
            m_inputs = new List<IDataSource>();
            m_outputs = new List<IDataSource>();
            CloseInputStreams = true;
            CloseOutputStreams = true;
        }


        /// <summary>
        /// Input pdf list
        /// </summary>
        public List<IDataSource> Inputs
        {
            get { return m_inputs; }
        }

        /// <summary>
        /// Add input pdf
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }


        /// <summary>
        /// Result list
        /// </summary>
        public List<IDataSource> Outputs
        {
            get { return m_outputs; }
        }

        /// <summary>
        /// Add output pdf
        /// </summary>
        public void AddOutput(IDataSource saveDataSource)
        {
            Outputs.Add(saveDataSource);
        }

        /// <summary>
        /// Indicates should we close input streams after processing
        /// </summary>
        public bool CloseInputStreams
        {
            get { return m_needCloseInputStreams; }
            set { m_needCloseInputStreams = value; }
        }

        /// <summary>
        /// Indicates should we close output streams after processing
        /// </summary>
        public bool CloseOutputStreams
        {
            get { return m_needCloseOutputStreams; }
            set { m_needCloseOutputStreams = value; }
        }
        /// <summary>
        /// Removes embedded files as selected by flags immediately after opening, so every later
        /// step sees the document without them.
        /// </summary>
        internal Document OpenDocument(Stream data, ProcessingFlags flags, string password)
        {
            Document doc = new Document(data, password);
            doc.RemoveEmbeddedFiles(flags);

            return doc;
        }

        /// <summary>
        /// Opens every stream with no password, producing one document per stream in the same
        /// order.
        /// </summary>
        internal Document[] OpenDocuments(Stream[] data, ProcessingFlags flags)
        {
            Document[] docs = new Document[data.Length];
            
            for(int i = 0; i < data.Length; i++)
                docs[i] = OpenDocument(data[i], flags, null);

            return docs;
        }
        internal void CloseStreams(Stream[] streams)
        {
            foreach (var stream in streams)
                CloseStream(stream);
        }

        /// <summary>
        /// Accepts null so finally blocks can call it for streams that were never opened.
        /// </summary>
        internal void CloseStream(Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }

        /// <summary>
        /// A File source opens a new read-only stream owned by the caller of this method. A Stream
        /// source returns the caller's stream itself, so closing the result disposes the caller's
        /// object.
        /// </summary>
        internal Stream GetInputStreamAt(int index, IInputOptions options)
        {
            switch (options.Inputs[index].DataType)
            {
                case DataType.File:
                    return File.OpenRead((options.Inputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (options.Inputs[index] as StreamDataSource).Data;
            }
            throw new ArgumentException("options.Inputs[index].DataType");
        }

        /// <summary>
        /// The output index selects the data source: a file output is reported by its path, and a
        /// stream output by the stream that was written.
        /// </summary>
        internal void AddResult(ResultContainer resultContainer, IOutputOptions options, Stream output, int index)
        {  
            IOperationResult result = null;
            var saveDataSource = options.Outputs[index];
            switch (saveDataSource.DataType)
            {
                case DataType.File:
                    result = new FileResult((saveDataSource as FileDataSource).Path);
                    break;

                case DataType.Stream:
                    result = new StreamResult(output);
                    break;
            }

            resultContainer.ResultCollection.Add(result);
        }

        internal Stream GetInputStream(IDataSource input)
        {
            switch (input.DataType)
            {
                case DataType.File:
                    return File.OpenRead((input as FileDataSource).Path);
                case DataType.Stream:
                    return (input as StreamDataSource).Data;
            }
            throw new ArgumentException("options.Inputs[index].DataType");
        }
        /// <summary>
        /// If opening input i fails, only the file-based streams opened for earlier inputs are
        /// closed before the exception is rethrown; caller-supplied streams stay open.
        /// </summary>
        internal Stream[] GetInputStreams()
        {
            Stream[] streams = new Stream[Inputs.Count];
            for (int i = 0; i < Inputs.Count; i++)
            {
                try
                {
                    streams[i] = GetInputStream(Inputs[i]);
                }
                catch
                {
                    for (int j = 0; j < i; j++)
                        if (Inputs[j].DataType == DataType.File)
                            CloseStream(streams[j]);
                    throw;
                }
            }

            return streams;
        }

        /// <summary>
        /// File.Create creates the file or truncates an existing one, so an output path is
        /// overwritten on every run.
        /// </summary>
        internal Stream GetOutputStream(int index)
        {
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    return File.Create((Outputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Outputs[index] as StreamDataSource).Data;
            }
            throw new ArgumentException("options.Inputs[index].DataType");
        }
    }
}
