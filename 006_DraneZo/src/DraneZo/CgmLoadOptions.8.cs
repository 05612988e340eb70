using System.Drawing;


namespace DraneZo
{
	/// <summary>
	/// Represents the options that control loading of a CGM file.
	/// </summary>
	public sealed class CgmLoadOptions : LoadOptions
	{
		/// <summary>
		/// Without the SizeF constructor this stays SizeF.Empty, which is 0 by 0.
		/// </summary>
		private SizeF pageSize;

		internal bool useDefaultPageSize = true;


		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.CgmLoadOptions" /> class.
		/// </summary>
		public CgmLoadOptions()
		{
			_loadFormat = LoadFormat.CGM;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.CgmLoadOptions" /> class.
		/// </summary>
		public CgmLoadOptions(SizeF pageSize)
		{
			_loadFormat = LoadFormat.CGM;
			// This is the only way to set the page size, because PageSize has no setter.
			this.pageSize = pageSize;
		}

		/// <summary>
		/// CGM page size.
		/// </summary>
		public SizeF PageSize => pageSize;
	}

}
