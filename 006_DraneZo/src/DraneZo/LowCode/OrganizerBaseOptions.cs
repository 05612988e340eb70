/*
 * Holds the input and output data sources for a batch and the flags that say whether streams are
 * closed after use. It also provides helpers that turn each source into a stream or Document and
 * record an output as a result. File sources are opened or created from their path. Stream sources
 * hand back the caller's own stream object, so the close flags also decide whether caller streams
 * get disposed. Entries are matched by list index, so the order of AddInput and AddOutput calls
 * pairs each input with its output.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    public class OrganizerBaseOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        private List<IDataSource> inputs;
        private List<IDataSource> outputs;
        private bool closeInputStreams;
        private bool closeOutputStreams;

        /// <summary>
        /// Both lists start empty, and both close flags start true.
        /// </summary>
        internal OrganizerBaseOptions()
        {
            inputs = new List<IDataSource>();
            outputs = new List<IDataSource>();
            CloseInputStreams = true;
            CloseOutputStreams = true;
        }

        public List<IDataSource> Inputs
        {
            get { return this.inputs; }
        }

        /// <summary>
        /// The position in the list is the index the processing loops use to pair this input with
        /// the output added at the same position.
        /// </summary>
        public void AddInput(IDataSource dataSource)
        {
            this.Inputs.Add(dataSource);
        }

        public List<IDataSource> Outputs
        {
            get { return this.outputs; }
        }

        public void AddOutput(IDataSource saveDataSource)
        {
            this.Outputs.Add(saveDataSource);
        }

        public bool CloseInputStreams
        {
            get { return this.closeInputStreams; }
            set { this.closeInputStreams = value; }
        }

        public bool CloseOutputStreams
        {
            get { return this.closeOutputStreams; }
            set { this.closeOutputStreams = value; }
        }

        /// <summary>
        /// The password is passed straight to the Document constructor. Node reconstruction then
        /// runs with the given flags before the document is returned.
        /// </summary>
        internal Document CreateDocument(System.IO.Stream inputStream, ProcessingFlags processingFlags, string password)
        {
            Document document = new Document(inputStream, password);
            document.ForceNodeReconstruction(processingFlags);
            return document;
        }

        /// <summary>
        /// Returns an array parallel to inputStreams; every document is opened without a password.
        /// </summary>
        internal Document[] CreateDocuments(System.IO.Stream[] inputStreams, ProcessingFlags processingFlags)
        {
            Document[] documents = new Document[inputStreams.Length];
            for (int i = 0; i < inputStreams.Length; i++)
            {
                documents[i] = CreateDocument(inputStreams[i], processingFlags, null);
            }

            return documents;
        }

        internal void DisposeStreams(System.IO.Stream[] inputStreams)
        {
            foreach (var stream in inputStreams)
            {
                DisposeStream(stream);
            }
        }

        /// <summary>
        /// Accepts null, so callers can dispose streams that were never opened.
        /// </summary>
        internal void DisposeStream(System.IO.Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }

        /// <summary>
        /// Reads the source from the options argument instead of this object's own Inputs.
        /// Otherwise it behaves like the IDataSource overload.
        /// </summary>
        internal System.IO.Stream OpenInputStream(int inputIndex, IInputOptions options)
        {
            DataType dataType = options.Inputs[inputIndex].DataType;

            switch (dataType)
            {
                case DataType.File:
                {
                    return File.OpenRead((options.Inputs[inputIndex] as FileDataSource).Path);
                }

                case DataType.Stream:
                {
                    return (options.Inputs[inputIndex] as StreamDataSource).Data;
                }

                default:
                    throw new System.ArgumentException("Unexpected DataType");
            }
        }

        /// <summary>
        /// Looks up Outputs[index] on the given outputOptions. A file output is recorded as its
        /// path, and a stream output as the stream that was written.
        /// </summary>
        internal void RecordOutputResult(ResultContainer resultContainer, IOutputOptions outputOptions, System.IO.Stream outputStream, int index)
        {
            IOperationResult result = null;
            IDataSource outputDataSource = outputOptions.Outputs[index];
            DataType outType = outputDataSource.DataType;
            switch (outType)
            {
                case DataType.File:
                {
                    result = new FileResult((outputDataSource as FileDataSource).Path);
                    break;
                }

                case DataType.Stream:
                {
                    result = new StreamResult(outputStream);
                    break;
                }
            }

            resultContainer.ResultCollection.Add(result);
        }

        /// <summary>
        /// A file source opens a new read stream. A stream source returns its Data stream as is,
        /// without rewinding or copying it.
        /// </summary>
        internal System.IO.Stream OpenInputStream(IDataSource dataSource)
        {
            DataType dataType = dataSource.DataType;
            switch (dataType)
            {
                case DataType.File:
                {
                    return File.OpenRead((dataSource as FileDataSource).Path);
                }

                case DataType.Stream:
                {
                    return (dataSource as StreamDataSource).Data;
                }

                default:
                    throw new System.ArgumentException("Unexpected DataType");
            }
        }

        /// <summary>
        /// Opens every input in order, filling an array parallel to Inputs.
        /// </summary>
        internal System.IO.Stream[] OpenAllInputStreams()
        {
            System.IO.Stream[] inputStreams = new System.IO.Stream[Inputs.Count];
            try
            {
                for (int i = 0; i < Inputs.Count; i++)
                {
                    inputStreams[i] = OpenInputStream(Inputs[i]);
                }
            }
            catch
            {
                // On failure, only file-backed streams opened so far are disposed; null entries
                // are skipped by DisposeStream. Caller-supplied streams stay open, and the
                // original exception is rethrown.
                for (int j = 0; j < inputStreams.Length; j++)
                {
                    if (Inputs[j].DataType == DataType.File)
                        DisposeStream(inputStreams[j]);
                }

                throw;
            }

            return inputStreams;
        }

        /// <summary>
        /// For a file output, File.Create creates the file or truncates an existing one. For a
        /// stream output, the caller's stream is returned and written at its current position.
        /// </summary>
        internal System.IO.Stream CreateOutputStream(int outputIndex)
        {
            DataType outputType = Outputs[outputIndex].DataType;
            switch (outputType)
            {
                case DataType.File:
                {
                    return File.Create((Outputs[outputIndex] as FileDataSource).Path);
                }

                case DataType.Stream:
                {
                    return (Outputs[outputIndex] as StreamDataSource).Data;
                }

                default:
                    throw new System.ArgumentException("Unexpected DataType");
            }
        }
    }
}
