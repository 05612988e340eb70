/*
 * Converts vCard documents. WriteOutput first exports the contacts as an XLSX workbook into the
 * output stream, then reloads that workbook from the same stream and overwrites it with
 * single-file HTML before calling jir. Single-page output is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Cells;
using Aspose.Email.PersonalInfo.VCard;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class WordProcessingConverter : ConverterBase<VcfDocument, WordProcessingConvertOptions>
{
  public WordProcessingConverter(ConversionRequest request) : base(request)
  {
  }
  /// <summary>
  /// Built by CreateSourceTargetPairs from the types VcfLoader can load and the types
  /// FileType.GetFromArray returns for WordProcessingFileType.ExcludedTargetTypes.
  /// </summary>
  public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<VcfDocument, WordProcessingConvertOptions>.CreateSourceTargetPairs(VcfLoader.CanLoad, FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));
  protected override void WriteOutput(VcfDocument source, Stream output, CancellationToken cancellationToken = default)
  {
    var vcfDocument = source;
    SaveContacts(output, vcfDocument.GetDocument());
    SaveWorkbook(output);
    jir(output);
  }
  protected override void WritePage(VcfDocument source, Stream output, int page, CancellationToken cancellationToken = default)
  {
    throw new NotSupportedException(ResourceStrings.dgc(1061102766));
  }
  private static void SaveContacts(Stream output, List<VCardContact> contacts)
  {
    ContactExporter.SaveContactsXlsx(output, contacts);
  }
  private static void SaveWorkbook(Stream output)
  {
    using (Workbook workbook = DocumentLoader2.LoadCadWithOptions(output, new LoadOptions(LoadFormat.Auto)))
    {
      HtmlSaveOptions saveOptions = new HtmlSaveOptions();
      saveOptions.ExportImagesAsBase64 = true;
      saveOptions.SaveAsSingleFile = true;
      // The stream is truncated only after the workbook has been loaded from it, so the XLSX is
      // read before the HTML replaces it. Images are embedded as Base64 so the result is a single
      // file.
      output.SetLength(0L);
      workbook.Save(output, saveOptions);
    }
  }
}
