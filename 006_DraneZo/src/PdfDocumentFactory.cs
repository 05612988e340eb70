/*
 * Provides one entry point that returns IPdfDocument objects from a file path, a stream or a PDF
 * version. The path and version overloads go through PdfObjectFactory.doce, while the stream
 * overload builds a SecuredPdfDocument itself.
 */
using System;using DraneZo;
using System.IO;
internal sealed class PdfDocumentFactory
{
    public static IPdfDocument Create(System.String path)
    {
        return PdfObjectFactory.doce(path);
    }

    public static IPdfDocument Create(System.IO.Stream stream)
    {
        return new SecuredPdfDocument(stream);
    }

    public static IPdfDocument Create(PdfVersion version, System.String first, System.String second, System.String third)
    {
        return PdfObjectFactory.doce(version, first, second, third);
    }

    public static IPdfDocument Create(PdfVersion version)
    {
        // Same as the four-argument overload, with all three text arguments set to empty strings.
        return PdfObjectFactory.doce(version, System.String.Empty, System.String.Empty, System.String.Empty);
    }
}
