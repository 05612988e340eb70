using System.ComponentModel;
using System.Drawing.Printing;

namespace DraneZo.Printing
{
	/// <summary>
	/// Provides data for the PdfQueryPageSettings event of a PdfPrintDocument.
	/// </summary>
	public class PdfQueryPageSettingsEventArgs : CancelEventArgs
	{
		private PageSettings pageSettings;

		/// <summary>
		/// Initializes a new instance of the <see cref="PdfQueryPageSettingsEventArgs"/> class.
		/// </summary>
		/// <param name="pageSettings">The page settings for the page to be printed.</param>
		public PdfQueryPageSettingsEventArgs(PageSettings pageSettings)
		{
			// Stored without a null check, so the getter can return null until the setter replaces
			// null with a new PageSettings.
			this.pageSettings = pageSettings;
		}

		/// <summary>
		/// Gets or sets the page settings for the page to be printed.
		/// </summary>
		public PageSettings PageSettings
		{
			get
			{
				return pageSettings;
			}
			set
			{
				if (value == null)
				{
					value = new PageSettings();
				}
				pageSettings = value;
			}
		}
	}
}  // namespace DraneZo.Printing
