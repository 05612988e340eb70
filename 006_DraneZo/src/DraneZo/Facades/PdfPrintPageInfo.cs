/*
 * Holds the page number of the page being printed, set only from within this assembly.
 */
namespace DraneZo.Facades
{
	public class PdfPrintPageInfo
	{
		private int pageNumber;

		public int PageNumber => pageNumber;

		internal PdfPrintPageInfo(int pageNumber)
		{
			this.pageNumber = pageNumber;
		}
	}
}
