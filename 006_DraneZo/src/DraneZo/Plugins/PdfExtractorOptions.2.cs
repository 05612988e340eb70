using System.Collections.Generic;

namespace DraneZo.Plugins
{
	/// <summary> <see cref="T:DraneZo.Plugins.IPluginOptions" /> class to define particular Pdf extract operation parameters.</summary>
	public abstract class PdfExtractorOptions : IPluginOptions, IPluginInputs
	{
		private readonly List<IDataSource> dataSources;

		private readonly string operationName;

		/// <summary>Gets the input documents to be extracted, as a list of <see cref="T:DraneZo.Plugins.IDataSource" /> objects.</summary>
		/// <value>The list of input data sources.</value>
		public List<IDataSource> Inputs => dataSources;

		/// <summary>Adds an input document to be extracted.</summary>
		/// <param name="dataSource">The data source for the PDF document.</param>
		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}

		/// <summary>Gets the name of operation.</summary>
		/// <value>The name of the operation.</value>
		public virtual string OperationName => operationName;

		/// <summary>
		/// The internal constructor keeps subclasses in this assembly. The readonly input list
		/// starts empty and is never replaced.
		/// </summary>
		internal PdfExtractorOptions()
		{
			dataSources = new List<IDataSource>();
		}
	}
}
