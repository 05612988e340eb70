// Stand-in for the converter host's plug-in contracts (the host is not in the repo): the members
// its plug-ins implement.
using System;
using System.Collections.Generic;

namespace ace.PDFConverter
{
    public interface IDocumentConverterFactory
    {
        IEnumerable<string> SupportedFormats { get; }

        IDocumentConverter CreateConverter();
    }

    public interface IDocumentConverter : IDisposable
    {
        bool IsReusable { get; }

        IEnumerable<string> SupportedFormats { get; }

        bool SupportsFormat(string format);

        byte[] ConvertToPDF(byte[] rawDocument);

        event EventHandler Disposed;
    }
}
