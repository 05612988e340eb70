using System.Drawing;


namespace DraneZo
{
	/// <summary>
	/// Specifies options that control conversion CGM to PDF.
	/// </summary>
	public class CgmImportOptions : ImportOptions
	{
		/// <summary>
		/// The CGM page size.
		/// </summary>
		private SizeF pageSize;

		/// <summary>
		/// Specifies options that control conversion CGM to PDF.
		/// </summary>
		public CgmImportOptions()
			: base(ImportFormat.Cgm)
		{
			// This default page size of 2480 by 3508 is used until the caller sets PageSize.
			pageSize = new SizeF(2480f, 3508f);
		}

		/// <summary>
		/// CGM page size.
		/// </summary>
		public SizeF PageSize
		{
			get
			{
				return pageSize;
			}
			set
			{
				pageSize = value;
			}
		}
	}

}
