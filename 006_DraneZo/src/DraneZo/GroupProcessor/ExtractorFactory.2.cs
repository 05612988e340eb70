/*
 * Exposes one shared PdfTypeObjectCreator through a public static field.
 */
using DraneZo.GroupProcessor.Creators;

namespace DraneZo.GroupProcessor
{
    public static class ExtractorFactory
    {
        public static PdfTypeObjectCreator Pdf = new PdfTypeObjectCreator();
    }
}
