/*
 * Shared input and output handling for the organizer plugins. Callers add data sources to Inputs
 * and Outputs. The plugins then turn each source into a stream, load streams into documents with a
 * chosen open mode and save to the stream for a given output index. They record a FileResult or
 * StreamResult and finally close streams as the two close flags allow. File sources are opened or
 * created here, while stream sources hand back the caller's own stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
    public class OrganizerBaseOptions : IPluginOptions, IOrganizerBaseOptions, ISaveDataSourceModel
    {
        private List<IDataSource> inputs;
        private List<IDataSource> _outputs;
        private bool _closeInputStreams;
        private bool _closeOutStreams;

        /// <summary>
        /// Both close flags start true, so streams supplied by the caller are also disposed after
        /// processing unless a caller turns the flags off.
        /// </summary>
        internal OrganizerBaseOptions() : base()
        {
            inputs = new List<IDataSource>();
            _outputs = new List<IDataSource>();
            CloseInputStreams = true;
            CloseOutputStreams = true;
        }

        public List<IDataSource> Inputs => inputs;

        public void AddInput(IDataSource dataSource) => this.Inputs.Add(dataSource);

        public List<IDataSource> Outputs => _outputs;

        public void AddOutput(IDataSource saveDataSource) => this.Outputs.Add(saveDataSource);

        public bool CloseInputStreams { get => _closeInputStreams; set => _closeInputStreams = value; }
        public bool CloseOutputStreams { get => _closeOutStreams; set => _closeOutStreams = value; }

        /// <summary>
        /// The password defaults to null. The document is opened in the requested mode before it is
        /// returned, and the caller owns it and must dispose it.
        /// </summary>
        internal Document GetDocument(Stream inputStream, DocumentOpenMode mode, string password = null)
        {
            var document = new Document(inputStream, password);
            document.OpenSavingWithoutResources(mode);
            return document;
        }

        /// <summary>
        /// Documents are loaded in array order; an empty array yields an empty result.
        /// </summary>
        internal Document[] GetDocuments(Stream[] inputStream, DocumentOpenMode mode)
        {
            var documents = new List<Document>();
            foreach (var stream in inputStream)
            {
                documents.Add(GetDocument(stream, mode));
            }
            return documents.ToArray();
        }

        internal void CloseStreams(System.IO.Stream[] streams)
        {
            if (streams is null)
                return;
            foreach (var s in streams)
                this.CloseStream(s);
        }

        internal void CloseStream(System.IO.Stream stream)
        {
            if (!(stream is null))
                stream.Dispose();
        }
        /// <summary>
        /// This overload reads the data source from opt rather than from this instance; an index
        /// outside opt.Inputs throws from the List indexer.
        /// </summary>
        internal System.IO.Stream GetInputStream(int inputIndex, IOrganizerBaseOptions opt)
        {
            var dataSource = opt.Inputs[inputIndex].DataType;
            switch (dataSource)
            {
                case DataType.File:
                    var file = opt.Inputs[inputIndex] as FileDataSource;
                    return System.IO.File.OpenRead(file.Path);
                case DataType.Stream:
                    var stream = opt.Inputs[inputIndex] as StreamDataSource;
                    return stream.Data;
            }

            throw new System.ArgumentException(ExceptionMessages.NotSupportedDataSourceMessage);
        }

        /// <summary>
        /// A file output is recorded by its path alone and a stream output by the stream itself.
        /// Any other DataType leaves operationResult null, and that null is still added.
        /// </summary>
        internal void SetOutput(ResultContainer res, ISaveDataSourceModel opt, System.IO.Stream outputStream, int index)
        {
            IOperationResult operationResult = default;
            var output = opt.Outputs[index];
            switch (output.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult((output as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }

            res.ResultCollection.Add(operationResult);
        }

        /// <summary>
        /// A file source yields a new read-only stream that the caller must close; a stream source
        /// returns its existing stream without rewinding it.
        /// </summary>
        internal System.IO.Stream GetInputStream(IDataSource input)
        {
            var dataSource = input.DataType;
            switch (dataSource)
            {
                case DataType.File:
                    var file = input as FileDataSource;
                    return File.OpenRead(file.Path);
                case DataType.Stream:
                    var stream = input as StreamDataSource;
                    return stream.Data;
            }

            throw new System.ArgumentException(ExceptionMessages.NotSupportedDataSourceMessage);
        }
        /// <summary>
        /// Opens every input up front; if one throws, the file streams already opened are closed
        /// before the exception propagates.
        /// </summary>
        internal System.IO.Stream[] GetInputStreams()
        {
            // The array starts full of nulls, so the cleanup loop can walk every slot. Entries at
            // and after the failing index are still null and CloseStream skips them, while stream
            // sources are left open.
            var streams = new System.IO.Stream[this.Inputs.Count];
            try
            {
                for (int i = 0; i < this.Inputs.Count; i++)
                    streams[i] = this.GetInputStream(this.Inputs[i]);
            }
            catch
            {
                for (int j = 0; j < streams.Length; j++)
                    if (this.Inputs[j].DataType == DataType.File)
                        this.CloseStream(streams[j]);
                throw;
            }
            return streams;
        }

        /// <summary>
        /// File.Create creates the file or overwrites an existing one at the path; an unsupported
        /// DataType throws ArgumentException.
        /// </summary>
        internal System.IO.Stream GetOutputStream(int index)
        {
            var dataSource = this.Outputs[index].DataType;
            switch (dataSource)
            {
                case DataType.File:
                    var file = this.Outputs[index] as FileDataSource;
                    return File.Create(file.Path);
                case DataType.Stream:
                    var stream = this.Outputs[index] as StreamDataSource;
                    return stream.Data;
            }

            throw new System.ArgumentException(ExceptionMessages.NotSupportedDataSourceMessage);
        }
    }
}
