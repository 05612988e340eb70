/*
 * Exposes one shared PdfTypeObjectCreator through a static field.
 */
using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor
{
	public static class ExtractorFactory
	{
		public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
	}
}
