using Aspose;
using SelneNo;

namespace DraneZo
{
	/// <summary>
	/// Represents load options for loading XPS document.
	/// </summary>
	public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
	{
		/// <summary>
		/// Initializes a new instance of the XpsLoadOptions class.
		/// </summary>
		public XpsLoadOptions()
		{
			// Marks these options as XPS input; the value is fixed here, so every instance reports
			// the XPS load format.
			this.ipx_format = LoadFormat.XPS;
		}

		/// <summary>
		/// Gets or sets the batch size.
		/// The batch size represents the number of rendered pages to hold in memory at the same time.
		/// </summary>
		private int ipx_batchSize = 100;

		/// <summary>
		/// Defaults to 100 pages. The setter accepts any value unchecked, including zero or
		/// negative numbers.
		/// </summary>
		public int BatchSize
		{
			get
			{
				return ipx_batchSize;
			}
			set
			{
				ipx_batchSize = value;
			}
		}
	}
}
