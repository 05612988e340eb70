/*
 * Exports an editable document as delimited text with Aspose.Cells. The document's content is
 * written to an in-memory UTF-8 stream and loaded as an HTML workbook. The workbook is then saved
 * to the output stream with text options built from DelimitedTextSaveOptions.
 */
using System.IO;
using System.Text;
using Aspose.Cells;
using GalnoRas.Editor;
using GalnoRas.Editor.Options;

internal static class PresentationExporterCells {

    internal static void SaveAsDelimitedText
                (
                EditableDocument editableDocument, 
                Stream documentStream, 
                DelimitedTextSaveOptions options
                ) {

      HtmlLoadOptions htmlLoadOptions = new HtmlLoadOptions(LoadFormat.Html)
      {
        KeepPrecision = true, 
        StreamProvider = new ResourceStreamProvider(editableDocument)
      };
      DiagnosticTrace.Write(htmlLoadOptions, LicenseLoader2.IsLicensed(), DefaultFormat.GetInstance2().CopyrightNotice());

      using (MemoryStream stream = new MemoryStream())
      {
        using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.UTF8))
        {
          streamWriter.Write(editableDocument.GetContent());
          // Flush pushes the buffered text into the memory stream, and the rewind lets the
          // workbook read from the start. Without them, the load would see partial or no content.
          streamWriter.Flush();
          stream.Position = 0L;

          using (Workbook workbook = new Workbook(stream, htmlLoadOptions))
          {
            TxtSaveOptions saveOptions = new TxtSaveOptions();
            // A one-character separator uses the char property. Anything else, including null,
            // empty or multi-character strings, goes to SeparatorString; for example, "\t" becomes
            // a char and "||" a string.
            if (!string.IsNullOrEmpty(options.Separator) && options.Separator.Length == 1)
              saveOptions.Separator = options.Separator[0];
            else
              saveOptions.SeparatorString = options.Separator;

            // A null encoding falls back to UTF-8.
            saveOptions.Encoding = options.Encoding ?? Encoding.UTF8;
            saveOptions.KeepSeparatorsForBlankRow = options.KeepSeparatorsForBlankRow;
            saveOptions.TrimLeadingBlankRowAndColumn = options.TrimLeadingBlankRowAndColumn;
            workbook.Save(documentStream, saveOptions);
          }
        }
      }
    }
}
