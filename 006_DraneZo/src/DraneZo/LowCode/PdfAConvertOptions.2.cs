using System.Collections.Generic;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Options to convert documents to PDF/A standard format.
	/// </summary>
	public sealed class PdfAConvertOptions : PdfAOptionsBase, IHasOutputs
	{
		/// <summary>
		/// Outputs are paired with inputs by index, so there must be exactly one per input when
		/// converting.
		/// </summary>
		private readonly List<IDataSource> outputs = new List<IDataSource>();

		/// <summary>
		/// Gets where converted documents will be stored.
		/// </summary>
		public List<IDataSource> Outputs
		{
			get { return outputs; }
		}

		/// <summary>
		/// Adds IDataSource as for output PDF document.
		/// </summary>
		/// <param name="dataSource"> IDataSource object. </param>
		public void AddOutput(IDataSource dataSource)
		{
			Outputs.Add(dataSource);
		}
	}
}
