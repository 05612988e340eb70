/*
 * Document handler settings for paper, orientation, duplex and printer, each readable and
 * writable, plus read-only margins and a Clone that returns another IDocumentOptions.
 */
namespace DraneZo
{
	internal interface IDocumentOptions : IDocumentHandlers
	{
		RenderMode GetPaper();

		void SetPaper(RenderMode p0);

		PageMargins GetMargins();

		PageOrientation GetOrientation();

		void SetOrientation(PageOrientation p0);

		bool IsDuplex();

		void SetDuplex(bool p0);

		PrinterInfo GetPrinter();

		void SetPrinter(PrinterInfo p0);

		IDocumentOptions Clone();
	}
}
