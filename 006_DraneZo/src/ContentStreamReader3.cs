/*
 * Reads resource names and their details from a stream by building a ResourcePackageHandler over
 * it. ReadNames returns a new list copied from the handler's registered paths. ReadResourceEntries
 * looks each registered path up in the handler's entries and maps the fields of each matching
 * entry into an ErrorDetails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Internal)]
internal static class ContentStreamReader3
{
    public static List<string> ReadNames(Stream stream)
    {
        // A null stream throws ArgumentNullException before any handler is built.
        if (stream == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580291164));
        ResourcePackageHandler fontProcessor = new ResourcePackageHandler(stream, null);
        return new List<string>((IEnumerable<string>)fontProcessor.GetRegisteredPaths());
    }

    public static List<ErrorDetails> ReadResourceEntries(Stream stream)
    {
        if (stream == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580291153));

        ResourcePackageHandler fontProcessor = new ResourcePackageHandler(stream, null);

        List<ErrorDetails> pdffontinfos = new List<ErrorDetails>();
        foreach (string fontname in fontProcessor.GetRegisteredPaths())
        {
            ResourceEntry4 pdfFontDescriptor;
            // Paths with no entry are skipped, so the result can be shorter than the registered
            // path list.
            if (fontProcessor.GetEntries().TryGetValue(fontname, out pdfFontDescriptor))
            {
                ErrorDetails pdfFontInfo = new ErrorDetails();
                pdfFontInfo.SetCode(fontname);
                pdfFontInfo.SetSource(pdfFontDescriptor.eaix);
                pdfFontInfo.SetCategory(pdfFontDescriptor.eaiw);
                pdfFontInfo.SetMessage(pdfFontDescriptor.eaiz);
                pdfFontInfo.SetHint(pdfFontDescriptor.eaja);
                // When eajd is present its length is stored as the line number, so a length of 3
                // gives 3; when it is absent the line number is set to null.
                if (pdfFontDescriptor.eajd != null)
                {
                    pdfFontInfo.SetLineNumber(pdfFontDescriptor.eajd.Length);
                }
                else {
                    pdfFontInfo.SetLineNumber(null);
                }

                pdffontinfos.Add(pdfFontInfo);
            }

        }

        return pdffontinfos;
    }
}
