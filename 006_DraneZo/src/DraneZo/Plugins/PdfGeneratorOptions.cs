using System.Collections.Generic;

namespace DraneZo.Plugins
{
	/// <summary> <see cref="T:DraneZo.Plugins.IPluginOptions" /> class to define particular Pdf generate operation parameters.</summary>
	public abstract class PdfGeneratorOptions : IPluginOptions, IPluginInputs, IOutputHolder
	{
		private List<IDataSource> inputDataSources;

		private List<IDataSource> outputDataSources;

		/// <summary>Gets the input documents to be generate, as a list of <see cref="T:DraneZo.Plugins.IDataSource" /> objects.</summary>
		/// <value>The list of input data sources.</value>
		public List<IDataSource> Inputs => inputDataSources;

		/// <summary>Adds an input document to be generate.</summary>
		/// <param name="dataSource">The data source for the PDF document.</param>
		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}

		/// <summary>Gets the outputs to be generated, as a list of <see cref="T:DraneZo.Plugins.IDataSource" /> objects.</summary>
		/// <value>The list of output data sources.</value>
		public List<IDataSource> Outputs => outputDataSources;

		/// <summary>Adds an output that will be generated from PDF input file.</summary>
		/// <param name="saveDataSource">The data source for save operation.</param>
		public void AddOutput(IDataSource saveDataSource)
		{
			Outputs.Add(saveDataSource);
		}

		/// <summary>
		/// Both lists start empty rather than null, so AddInput and AddOutput need no null check.
		/// </summary>
		internal PdfGeneratorOptions()
		{
			inputDataSources = new List<IDataSource>();
			outputDataSources = new List<IDataSource>();
		}

		/// <summary>
		/// True only when there is at least one input and the first is a FileDataSource. Later
		/// inputs are not checked.
		/// </summary>
		internal bool HasFileInput()
		{
			if (Inputs.Count >= 1)
			{
				return Inputs[0] is FileDataSource;
			}
			return false;
		}

		/// <summary>
		/// Precondition: HasFileInput() returned true. Otherwise the index or the null cast throws.
		/// </summary>
		internal string GetInputFilePath()
		{
			return (Inputs[0] as FileDataSource).Path;
		}
	}
}
