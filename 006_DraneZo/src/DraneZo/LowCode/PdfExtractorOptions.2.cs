using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Options that carry only inputs. For image extraction the first input is the document and an
	/// optional second input is the output folder.
	/// </summary>
	public abstract class PdfExtractorOptions : IPluginOptions, IHasInputs
	{
		private readonly List<IDataSource> _inputSources;

		private readonly string _operationName;

		[SuppressMessage("Usage", "PIA_PROBLEMATIC_INSTRUCTIONS:Remove call to 'Virtual/Overridable Method Call'",
			Justification = "Base class defines the API for all extractor options")]
		public virtual string OperationName
		{
			get { return _operationName; }
		}

		internal PdfExtractorOptions()
		{
			_inputSources = new List<IDataSource>();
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
			// Appends without checks, so null and duplicate sources are kept as given.
			Inputs.Add(dataSource);
		}
	}
}
