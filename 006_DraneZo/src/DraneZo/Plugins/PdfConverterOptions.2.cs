using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins
{
	/// <summary> <see cref="T:DraneZo.Plugins.IPluginOptions" /> class to describe particular conversion operation to be executed.</summary>
	public abstract class PdfConverterOptions : IPluginOptions, IPluginInputs, IOutputHolder
	{
		private List<IDataSource> inputDataSources;

		private List<IDataSource> outputDataSources;

		/// <summary>Gets the input documents to be converted, as a list of <see cref="T:DraneZo.Plugins.IDataSource" /> objects.</summary>
		/// <value>The list of input data sources.</value>
		public List<IDataSource> Inputs => inputDataSources;

		/// <summary>Adds an input document to be converted.</summary>
		/// <param name="dataSource">the data source for the PDF document</param>
		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}

		/// <summary>Gets the outputs generated from the PDF input files, as a list of <see cref="T:DraneZo.Plugins.IDataSource" /> objects.</summary>
		/// <value>The list of output data sources.</value>
		public List<IDataSource> Outputs => outputDataSources;

		/// <summary>Adds an output that will be generated from PDF input file.</summary>
		/// <param name="saveDataSource">the data source for save operation</param>
		public void AddOutput(IDataSource saveDataSource)
		{
			Outputs.Add(saveDataSource);
		}

		/// <summary>
		/// Name of the conversion, supplied by each concrete options class.
		/// </summary>
		public abstract string OperationName { get; }

		/// <summary>
		/// The internal constructor keeps subclasses in this assembly. Both lists start empty
		/// rather than null, so AddInput and AddOutput need no null check.
		/// </summary>
		internal PdfConverterOptions()
		{
			inputDataSources = new List<IDataSource>();
			outputDataSources = new List<IDataSource>();
		}

		/// <summary>
		/// The index must lie within Inputs. A File source opens a new read stream that the caller
		/// owns and must dispose. A Stream source returns the caller's own stream as is, so
		/// disposing it closes the caller's stream. Other types throw.
		/// </summary>
		internal Stream OpenInputStream(int inputItem)
		{
			switch (Inputs[inputItem].DataType)
			{
				case DataType.File:
					return File.OpenRead((Inputs[inputItem] as FileDataSource).Path);
				case DataType.Stream:
					return (Inputs[inputItem] as StreamDataSource).Data;
				default:
					throw new ArgumentException(StringDecoder.cnxq(-1297245984));
			}
		}

		/// <summary>
		/// Same ownership rules as OpenInputStream, applied to Outputs.
		/// </summary>
		internal Stream OpenOutputStream(int outputItem)
		{
			switch (Outputs[outputItem].DataType)
			{
				case DataType.File:
					return File.Create((Outputs[outputItem] as FileDataSource).Path);
				case DataType.Stream:
					return (Outputs[outputItem] as StreamDataSource).Data;
				default:
					throw new ArgumentException(StringDecoder.cnxq(-1297245984));
			}
		}
	}
}
