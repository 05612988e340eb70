/*
 * Turns an EditableDocument into a ZenbeMex Document and saves it to a writable stream. Both save
 * methods check their arguments, build HtmlLoadOptions from the source and then pick a way to
 * build the Document. MergeDocument is used when EditAccessChecker allows Restricted editing on
 * source.hif().izz(), and LoadDocument otherwise. The editor's PdfSaveOptions or XpsSaveOptions
 * are then copied onto the matching ZenbeMex options before Document.Save writes the output.
 */
#nullable disable
using ZenbeMex;
using ZenbeMex.Loading;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.Options;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Writes an EditableDocument to PDF or XPS through ZenbeMex.
/// </summary>
internal static class DocumentSaver
{
    internal static void SaveAsPdf(
      EditableDocument source,
      Stream destination,
      PdfSaveOptions saveOptions)
    {
      // The null checks come before the CanWrite check, so a null stream raises
      // ArgumentNullException rather than a NullReferenceException.
      if (source == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069186846), StringResolver.bsm(-1069179205));
      if (destination == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069186817), StringResolver.bsm(-1069186828));
      if (saveOptions == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069186906), StringResolver.bsm(-1069179390));
      // A read-only destination is rejected before any conversion work starts.
      if (!destination.CanWrite)
        throw new ArgumentException(StringResolver.bsm(-1069182497), StringResolver.bsm(-1069186893));
      HtmlLoadOptions loadOptions = HtmlLoadOptionsFactory.CreateLoadOptions(source);
      // The path depends only on the edit permission found at the root returned by hif().izz().
      // The same test appears in SaveAsXps.
      Document document = EditAccessChecker.CanEdit(source.hif().izz(), EditPermission.Restricted) ? DocumentSaver.MergeDocument(source, loadOptions) : DocumentSaver.LoadDocument(source, loadOptions);
      ZenbeMex.Saving.PdfSaveOptions pdfSaveOptions = new ZenbeMex.Saving.PdfSaveOptions();
      // Image downsampling is switched off, so images keep their source resolution in the PDF.
      pdfSaveOptions.DownsampleOptions.DownsampleImages = false;
      pdfSaveOptions.Compliance = saveOptions.Compliance;
      // Encryption is set only for a non-empty password. The second constructor argument is null,
      // and Permissions is AllowAll.
      if (!string.IsNullOrEmpty(saveOptions.Password))
      {
        ZenbeMex.Saving.PdfEncryptionDetails encryptionDetails = new ZenbeMex.Saving.PdfEncryptionDetails(saveOptions.Password, (string) null)
        {
          Permissions = ZenbeMex.Saving.PdfPermissions.AllowAll
        };
        pdfSaveOptions.EncryptionDetails = encryptionDetails;
      }
      List<FontResourceBase> fonts = source.Fonts;
      // Embedding settings apply only when embedding is requested. EmbedAll maps to
      // PdfFontEmbeddingMode.EmbedAll, and every other option except NoEmbed maps to
      // EmbedNonstandard.
      if (saveOptions.FontEmbedding != FontEmbeddingOptions.NoEmbed)
      {
        pdfSaveOptions.AllowEmbeddingPostScriptFonts = FontEmbedding.HasFontResources(fonts);
        pdfSaveOptions.EmbedFullFonts = true;
        pdfSaveOptions.FontEmbeddingMode = saveOptions.FontEmbedding == FontEmbeddingOptions.EmbedAll ? ZenbeMex.Saving.PdfFontEmbeddingMode.EmbedAll : ZenbeMex.Saving.PdfFontEmbeddingMode.EmbedNonstandard;
        FontEmbedding.ApplyFontEmbedding(document, fonts, saveOptions.FontEmbedding);
        // The page layout is rebuilt after the fonts are applied, so the saved pages reflect the
        // font changes.
        document.UpdatePageLayout();
      }
      // MemoryOptimization is set only when true, so otherwise the ZenbeMex default stays.
      if (saveOptions.OptimizeMemoryUsage)
        pdfSaveOptions.MemoryOptimization = saveOptions.OptimizeMemoryUsage;
      document.Save(destination, pdfSaveOptions);
    }

    internal static void SaveAsXps(
      EditableDocument source,
      Stream destination,
      XpsSaveOptions saveOptions)
    {
      if (source == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069187000), StringResolver.bsm(-1069179205));
      if (destination == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069187003), StringResolver.bsm(-1069186828));
      if (saveOptions == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069186990), StringResolver.bsm(-1069179390));
      if (!destination.CanWrite)
        throw new ArgumentException(StringResolver.bsm(-1069182497), StringResolver.bsm(-1069186961));
      HtmlLoadOptions loadOptions = HtmlLoadOptionsFactory.CreateLoadOptions(source);
      Document document = EditAccessChecker.CanEdit(source.hif().izz(), EditPermission.Restricted) ? DocumentSaver.MergeDocument(source, loadOptions) : DocumentSaver.LoadDocument(source, loadOptions);
      ZenbeMex.Saving.XpsSaveOptions xpsSaveOptions = new ZenbeMex.Saving.XpsSaveOptions();
      List<FontResourceBase> fonts = source.Fonts;
      // The XPS path reads the option through GetFontEmbedding. Unlike the PDF path, it sets no
      // embedding mode and no full-font flag, and it does not rebuild the layout.
      if (saveOptions.GetFontEmbedding() != FontEmbeddingOptions.NoEmbed)
      {
        xpsSaveOptions.AllowEmbeddingPostScriptFonts = FontEmbedding.HasFontResources(fonts);
        FontEmbedding.ApplyFontEmbedding(document, fonts, saveOptions.GetFontEmbedding());
      }
      if (saveOptions.OptimizeMemoryUsage)
        xpsSaveOptions.MemoryOptimization = saveOptions.OptimizeMemoryUsage;
      document.Save(destination, xpsSaveOptions);
    }

    /// <summary>
    /// Builds the Document straight from the source HTML, using the load options prepared by the
    /// caller.
    /// </summary>
    private static Document LoadDocument(EditableDocument source, HtmlLoadOptions loadOptions)
    {
      if (source == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069186972), StringResolver.bsm(-1069179205));
      // The HTML is written as UTF-8 and the stream is rewound to position 0 so ZenbeMex reads
      // it from the start.
      using (MemoryStream memoryStream = new MemoryStream())
      {
        using (StreamWriter streamWriter = new StreamWriter((Stream) memoryStream, Encoding.UTF8))
        {
          streamWriter.Write(source.GetContent());
          streamWriter.Flush();
          memoryStream.Position = 0L;
          // Both streams are disposed as soon as this returns, right after the Document is built
          // from them.
          return new Document((Stream) memoryStream, (LoadOptions) loadOptions);
        }
      }
    }

    /// <summary>
    /// Builds the Document through DocumentMerger instead of loading the raw HTML stream.
    /// </summary>
    private static Document MergeDocument(EditableDocument source, HtmlLoadOptions loadOptions)
    {
      if (source == null)
        throw new ArgumentNullException(StringResolver.bsm(-1069186959), StringResolver.bsm(-1069179205));
      // The root's first element child must be an Element3, or an InvalidOperationException is
      // thrown before any stream is made.
      if (source.hif().izz().FirstElementChild().As<Element3>() == null)
        throw new InvalidOperationException(StringResolver.bsm(-1069182595));
      using (MemoryStream memoryStream = new MemoryStream())
      {
        using (StreamWriter streamWriter = new StreamWriter((Stream) memoryStream, Encoding.UTF8))
        {
          streamWriter.Write(source.GetContent());
          streamWriter.Flush();
          memoryStream.Position = 0L;
          // The merger is built from source and loadOptions. CreateRules with Restricted must run
          // before WordDocument produces the returned Document.
          DocumentMerger<WbrElement, LineBreak> merger = DocumentMerger<WbrElement, LineBreak>.FromEditableDocument(source, loadOptions);
          ((ElementWrapper<WbrElement>) merger).CreateRules(EditPermission.Restricted);
          return ((ElementWrapper<WbrElement>) merger).WordDocument();
        }
      }
    }
}
