/*
 * Splits a loaded PDF into separate documents, each saved into its own memory stream and collected
 * in an EntryCollection. MergeParts cuts the source at consecutive boundaries from the range list,
 * while MergeWhole emits one single-page document for each requested index. Once three outputs
 * exist, each further one is produced only if the license check passes.
 */
using System;
using System.Linq;
using System.IO;
using DraneZo;

sealed class PdfSplitter : PdfMerger
{
  public PdfSplitter()
  {
  }

  protected override EntryCollection MergeParts(Stream stream, FileFormat2 format, string password, int[] pages)
  {
    var result = new EntryCollection();

    var loader = new PdfDocumentLoader(format, password);

    using (var srcDoc = new PdfMergeSource(stream, loader))
    {
      var srcArgs = srcDoc.document;

      var ranges = PdfMerger.GetZeroBasedRanges(pages, srcDoc.Load());
      // Each adjacent pair of boundaries is a half-open page span: boundaries 0, 3, 5 yield pages
      // 0–2 and 3–4 as two documents.
      for (var i = 1; i < ranges.Length; i += 1)
      {
        if (result.GetEntries().Count < 3 || GalnoRas.Merger.License.CheckLicense())
        {
          using (var resultDoc = new PdfMergeSource())
          {
            var resultArgs = resultDoc.document;

            for (var j = ranges[i - 1]; j < ranges[i]; j += 1)
            {
              var page = srcArgs.Pages[j];

              resultArgs.Pages.Add(page);
            }

            // The output is saved inside the source's using block, while the document supplying
            // the pages is still open.
            var fd = SaveDocument(resultArgs, format);

            result.GetEntries().Add(fd);
          }
        }
      }
    }

    return result;
  }

  protected override EntryCollection MergeWhole(Stream stream, FileFormat2 format, string password, int[] pages)
  {
    var result = new EntryCollection();

    var loader = new PdfDocumentLoader(format, password);

    using (var srcDoc = new PdfMergeSource(stream, loader))
    {
      var arg = srcDoc.document;

      // Page numbers are used directly as zero-based indices into the source pages.
      foreach (var i in pages)
      {
        if (result.GetEntries().Count < 3 || GalnoRas.Merger.License.CheckLicense())
        {
          using (var resultDoc = new PdfMergeSource())
          {
            var resultArgs = resultDoc.document;

            resultArgs.Pages.Add(arg.Pages[i]);

            {
              var fd = SaveDocument(resultArgs, format);

              result.GetEntries().Add(fd);
            }
          }
        }
      }
    }

    return result;
  }

  StreamResult SaveDocument(Document document, FileFormat2 format)
  {
    var output = new MemoryStream();
    var saveFormat = FormatMapper3.GetSaveFormat(format);
    document.Save(output, saveFormat);
    return new StreamResult(StreamHelper.ResetPosition(output), format);
  }
}
