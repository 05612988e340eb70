/*
 * Holds the input and output data sources of an organize operation, together with the helpers the
 * plugins use to turn them into streams, documents and results. A data source is either a file
 * path or a caller-supplied stream. File inputs are opened read-only, file outputs are created
 * with File.Create, and stream sources are returned unchanged. Both close flags start as true, so
 * by default streams are disposed after processing.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;

namespace DraneZo.LowCode
{
	/// <summary>
	/// The base option for pdf organize operations.
	/// </summary>
	public class OrganizerBaseOptions : IPluginOptions, IHasInputs, IHasOutputs
	{
		private readonly List<IDataSource> inputs;
		private readonly List<IDataSource> outputs;
		private bool closeInputStreams;
		private bool closeOutputStreams;

		/// <summary>
		/// Internal, so only code in this assembly can construct these options.
		/// </summary>
		internal OrganizerBaseOptions()
		{
			this.inputs = new List<IDataSource>();
			this.outputs = new List<IDataSource>();
			this.CloseInputStreams = true;
			this.CloseOutputStreams = true;
		}

		/// <summary>
		/// Gets collection of input pdf documents.
		/// </summary>
		public List<IDataSource> Inputs
		{
			get { return this.inputs; }
		}

		/// <summary>
		/// Adds IDataSource as source.
		/// </summary>
		/// <param name="dataSource">IDataSource object.</param>
		public void AddInput(IDataSource dataSource)
		{
			// Nulls and duplicates are accepted here; a null entry fails later, when its DataType
			// is read. Entries are paired with Outputs by index.
			Inputs.Add(dataSource);
		}

		/// <summary>
		/// Gets collection of output pdf documents.
		/// </summary>
		public List<IDataSource> Outputs
		{
			get { return this.outputs; }
		}

		/// <summary>
		/// Adds IDataSource as for output pdf document.
		/// </summary>
		/// <param name="saveDataSource"> IDataSource object. </param>
		public void AddOutput(IDataSource saveDataSource)
		{
			Outputs.Add(saveDataSource);
		}

		/// <summary>
		/// Get or set property to close all streams from <see cref="Inputs" />.
		/// </summary>
		public bool CloseInputStreams
		{
			get { return this.closeInputStreams; }
			set { this.closeInputStreams = value; }
		}

		/// <summary>
		/// Get or set property to close all streams from <see cref="Outputs" />.
		/// </summary>
		public bool CloseOutputStreams
		{
			get { return this.closeOutputStreams; }
			set { this.closeOutputStreams = value; }
		}

		/// <summary>
		/// pwd defaults to null, and the flags are set on the document before it is returned.
		/// </summary>
		internal Document OpenDocument(Stream stream, DocumentFlags mode, string pwd = null)
		{
			var document = new Document(stream, pwd);
			document.SetFlags(mode);
			return document;
		}

		internal Document[] OpenDocuments(Stream[] streams, DocumentFlags mode)
		{
			var docs = new Document[streams.Length];
			for (var i = 0; i < streams.Length; i++)
			{
				docs[i] = OpenDocument(streams[i], mode);
			}

			return docs;
		}

		internal void DisposeStreams(Stream[] streams)
		{
			foreach (var inputStream in streams)
			{
				this.DisposeStream(inputStream);
			}
		}

		/// <summary>
		/// Accepts null, so callers can pass streams that were never opened.
		/// </summary>
		internal void DisposeStream(Stream stream)
		{
			if (stream != null)
				stream.Dispose();
		}

		internal Stream GetInputStreamAt(int index, IHasInputs instance)
		{
			var dataType = instance.Inputs[index].DataType;
			if (dataType == DataType.File)
			{
				return File.OpenRead((instance.Inputs[index] as FileDataSource).Path);
			}

			if (dataType == DataType.Stream)
			{
				return (instance.Inputs[index] as StreamDataSource).Data;
			}

			throw new System.ArgumentException("The input data can only be of type 'file' or 'stream'.");
		}

		/// <summary>
		/// A file output is reported by its path and a stream output by the stream that was
		/// written; any other data type adds a null entry to the collection.
		/// </summary>
		internal void AddResult(ResultContainer res, IHasOutputs writer, Stream src_stream, int index)
		{
			IOperationResult result = null;
			var outputDataSource = writer.Outputs[index];
			var dataType = outputDataSource.DataType;

			if (dataType == Pdf.LowCode.DataType.File)
			{
				result = new FileResult((outputDataSource as FileDataSource).Path);
			}
			else if (dataType == Pdf.LowCode.DataType.Stream)
			{
				result = new StreamResult(src_stream);
			}

			res.ResultCollection.Add(result);
		}

		internal Stream GetInputStream(IDataSource inputDataSource)
		{
			var dataType = inputDataSource.DataType;
			if (dataType == DataType.File)
			{
				return File.OpenRead((inputDataSource as FileDataSource).Path);
			}

			if (dataType == DataType.Stream)
			{
				return (inputDataSource as StreamDataSource).Data;
			}

			throw new System.ArgumentException("The input data can only be of type 'file' or 'stream'.");
		}

		internal Stream[] GetAllInputStreams()
		{
			var streams = new Stream[this.Inputs.Count];
			for (var i = 0; i < this.Inputs.Count; i++)
			{
				try
				{
					// If opening any input fails, the file streams already opened are disposed and
					// the exception is rethrown, while caller-supplied streams stay open. Example:
					// for inputs file, stream, missing file, the first stream is disposed and the
					// second is left untouched.
					streams[i] = GetInputStream(this.Inputs[i]);
				}
				catch
				{
					for (var j = 0; j < i; j++)
					{
						if (this.Inputs[j].DataType == DataType.File)
							this.DisposeStream(streams[j]);
					}

					throw;
				}
			}

			return streams;
		}

		internal Stream CreateOutputStream(int index)
		{
			var dataType = this.Outputs[index].DataType;
			if (dataType == Pdf.LowCode.DataType.File)
			{
				// File.Create creates the file at the path, or overwrites it if it exists.
				return File.Create((this.Outputs[index] as FileDataSource).Path);
			}

			if (dataType == Pdf.LowCode.DataType.Stream)
			{
				return (this.Outputs[index] as StreamDataSource).Data;
			}

			throw new System.ArgumentException("The output data can only be of type 'file' or 'stream'.");
		}
	}
}
