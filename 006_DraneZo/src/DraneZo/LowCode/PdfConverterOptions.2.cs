using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace DraneZo.LowCode
{
	/// <summary>
	/// The internal constructor means only this assembly can derive from it. Inputs and outputs are
	/// matched by index in the Open methods.
	/// </summary>
	public abstract class PdfConverterOptions : IPluginOptions, IHasInputs, IHasOutputs
	{
		private List<IDataSource> _inputSources;
		private List<IDataSource> _outputSources;

		[SuppressMessage("Usage", "PIA_PROBLEMATIC_INSTRUCTIONS:Remove call to 'Virtual/Overridable Method Call'",
			Justification = "Base class defines the API for all converter options")]
		public abstract string OperationName { get; }

		internal PdfConverterOptions()
		{
			_inputSources = new List<IDataSource>();
			_outputSources = new List<IDataSource>();
		}

		/// <summary>
		/// List of data sources is transmitted for processing
		/// </summary>
		public List<IDataSource> Inputs
		{
			get { return _inputSources; }
		}

		/// <summary>
		/// Adding of another input data source
		/// </summary>
		public void AddInput(IDataSource dataSource)
		{
			_inputSources.Add(dataSource);
		}

		/// <summary>
		/// List of data sources is transmitted for saving after processing
		/// </summary>
		public List<IDataSource> Outputs
		{
			get { return _outputSources; }
		}

		/// <summary>
		/// Adding of another output data source
		/// </summary>
		public void AddOutput(IDataSource saveDataSource)
		{
			_outputSources.Add(saveDataSource);
		}

        /// <summary>
        /// Return stream of input by index
        /// </summary>
        internal Stream OpenInputStream(int index)
        {
            // The index must be within Inputs. A file input opens a new read stream, which the
            // caller must dispose. A stream input returns the caller's own stream.
            switch (Inputs[index].DataType)
            {
                case DataType.File:
                    return File.OpenRead((Inputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Inputs[index] as StreamDataSource).Data;
                default:
                    throw new ArgumentException("Not supported error. Processing is possible only with file or stream sources");
            }
        }

        /// <summary>
        /// Return stream of result by index
        /// </summary>
        internal Stream OpenOutputStream(int index)
        {
            // A file output is created with File.Create, which overwrites an existing file. A
            // stream output returns the caller's stream. Other data types throw ArgumentException.
            switch (Outputs[index].DataType)
            {
                case DataType.File:
                    return File.Create((Outputs[index] as FileDataSource).Path);
                case DataType.Stream:
                    return (Outputs[index] as StreamDataSource).Data;
                default:
                    throw new ArgumentException("Not supported error. Processing is possible only with file or stream sources");

            }
        }
    }
}
