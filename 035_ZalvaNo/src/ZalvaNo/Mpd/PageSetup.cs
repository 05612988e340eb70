/*
 * Page layout for a conversion. The orientation defaults to Portrait, and the paper size defaults
 * to Letter.
 */
namespace ZalvaNo.Mpd
{
	public sealed class PageSetup
	{
		public PageOrientation PageOrientation
		{
			get
			{
				return this.pageOrientation;
			}
			set
			{
				this.pageOrientation = value;
			}
		}

		public PaperSize PaperSize
		{
			get
			{
				return this.paperSize;
			}
			set
			{
				this.paperSize = value;
			}
		}

		private PageOrientation pageOrientation;
		private PaperSize paperSize = PaperSize.Letter;
	}
}
