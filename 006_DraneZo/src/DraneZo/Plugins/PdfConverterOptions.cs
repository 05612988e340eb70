using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
	/// <summary>
	/// Base options for pdf converter.
	/// </summary>
	public abstract class PdfConverterOptions : IPluginOptions, IOperationDataSource, IOperationOutputDataSource
	{
		/// <inheritdoc />
		public abstract string OperationName { get; }

		/// <summary>
		/// Internal constructor, so only types in this assembly can derive from these options.
		/// </summary>
		internal PdfConverterOptions()
		{
			_inputSources = new List<IDataSource>();
			_outputSources = new List<IDataSource>();
		}

		private List<IDataSource> _inputSources;
		/// <summary>
		/// An input data sources.
		/// </summary>
		public List<IDataSource> Inputs
		{
			get { return _inputSources; }
		}

		/// <summary>
		/// Add input source.
		/// </summary>
		/// <param name="dataSource">Source.</param>
		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}

		private List<IDataSource> _outputSources;

		/// <summary>
		/// Get data sources targeted for output.
		/// </summary>
		public List<IDataSource> Outputs => _outputSources;

		/// <summary>
		/// Add output source.
		/// </summary>
		/// <param name="saveDataSource">Source.</param>
		public void AddOutput(IDataSource saveDataSource)
		{
			Outputs.Add(saveDataSource);
		}

		/// <summary>
		/// A file input is opened read-only, and a stream input is returned as it stands.
		/// </summary>
		internal Stream GetInputStream(int docIndex)
		{
			switch (Inputs[docIndex].DataType)
			{
				case DataType.File:
					return File.OpenRead((Inputs[docIndex] as FileDataSource).Path);
				case DataType.Stream:
					return (Inputs[docIndex] as StreamDataSource).Data;
			}

			throw new ArgumentException("Unexpected DataSource type!");
		}

		internal Stream GetOutputStream(int docIndex)
		{
			switch (Outputs[docIndex].DataType)
			{
				case DataType.File:
					// File.Create overwrites any existing file at that path.
					return File.Create((Outputs[docIndex] as FileDataSource).Path);
				case DataType.Stream:
					return (Outputs[docIndex] as StreamDataSource).Data;
			}

			throw new ArgumentException("Unexpected DataSource type!");
		}
	}
}
