using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo.LowCode
{
	public abstract class PdfGeneratorOptions : IPluginOptions, IHasInputs, IHasOutputs
	{
		private List<IDataSource> _inputSources;

		private List<IDataSource> _outputSources;

		internal PdfGeneratorOptions()
		{
			_inputSources = new List<IDataSource>();
			_outputSources = new List<IDataSource>();
		}

		/// <summary>
		/// Looks only at the first input. An empty list gives false, not an exception.
		/// </summary>
		internal bool HasFileInput()
		{
			if (Inputs.Count < 1)
			{
				return false;
			}
			
			return Inputs[0] is FileDataSource;
		}

		/// <summary>
		/// Call only after HasFileInput returns true. Otherwise the index or the cast fails.
		/// </summary>
		internal string GetInputFilePath()
		{
			return (Inputs[0] as FileDataSource).Path;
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
			Inputs.Add(dataSource);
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
			Outputs.Add(saveDataSource);
		}
	}
}
