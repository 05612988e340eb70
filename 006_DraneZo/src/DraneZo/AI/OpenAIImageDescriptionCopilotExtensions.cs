/*
 * Adds AI-generated image descriptions to PDF documents as text stamps and saves the stamped
 * copies to an output directory. The public entry point asks the copilot for its results, then
 * starts one save task per result source: documents opened from a file path, or documents held in
 * memory. Both paths open a fresh Document, stamp every description onto its page through
 * AddImageDescriptionsToDocument and AddTextStamp, and save it under a name obtained from
 * FileHelpers.GetUniqueFileName. All save tasks run concurrently and are awaited together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.Text;

namespace DraneZo.AI
{
  public static class OpenAIImageDescriptionCopilotExtensions
  {
    #region Private methods

    /// <summary>
    /// Stamps descriptions in list order, so descriptions on the same page are added in that order;
    /// an empty list leaves the document unchanged.
    /// </summary>
    private static void AddImageDescriptionsToDocument(
      Document document,
      List<ImageDescription> imageDescriptions)
    {
      foreach (var imageDescription in imageDescriptions)
      {
        // PageNumber indexes DraneZo's page collection, which is 1-based, so it must not be a
        // 0-based index.
        var page = document.Pages[imageDescription.PageNumber];
        var rect = imageDescription.Rectangle;
        var description = imageDescription.Description;

        AddTextStamp(page, rect, description);
      }
    }

	  private static void AddTextStamp(Page page, DraneZo.Rectangle rect, string description)
	  {
      // The caption box is one eighth of the image height, for example a 200-unit-high rectangle
      // gives a 25-unit box.
      double descriptionBoxHeight = rect.Height / 8;

		  TextStamp textStamp = new TextStamp(description);
      textStamp.Opacity = 1;
      textStamp.WordWrapMode = TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;

		  textStamp.XIndent = rect.LLX;
		  // The box sits directly below the rectangle's lower edge: with LLY 100 and height 25 it
		  // spans Y 75 to 100.
		  textStamp.YIndent = rect.LLY - descriptionBoxHeight;
		  textStamp.Width = rect.Width;
		  textStamp.Height = descriptionBoxHeight;
		  textStamp.Scale = false;

		  page.AddStamp(textStamp);
	  }

    #endregion

    #region Image Description

	  public static async Task AddPdfImageDescriptionsAsync(
      this IImageDescriptionCopilot imageDescriptionCopilot,
      string outputDirectory,
      CancellationToken? cancellationToken = null)
    {
      List<ImageDescriptionResult> imageDescriptionResults = await imageDescriptionCopilot.GetImageDescriptionsAsync(cancellationToken.NoneIfNull()).ConfigureAwait(false);
      List<Task> tasks = new List<Task>();

      // The two checks are independent rather than else-if, so a result with both flags set
      // produces two output files.
      foreach (var imageDescriptionResult in imageDescriptionResults)
      {
        if (imageDescriptionResult.IsPdfDocument)
        {
          tasks.Add(AddImageDescriptionsInMemoryAsync(imageDescriptionResult, outputDirectory, cancellationToken.NoneIfNull()));
        }

        if (imageDescriptionResult.IsPdfDocumentPath)
        {
          tasks.Add(AddImageDescriptionsInFileAsync(imageDescriptionResult, outputDirectory, cancellationToken.NoneIfNull()));
        }
      }

      // Tasks run concurrently; WhenAll completes only after every save finishes, and rethrows any
      // failure from a task.
      await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    private static async Task AddImageDescriptionsInFileAsync(
      ImageDescriptionResult imageDescriptionResult,
      string outputDirectory,
      CancellationToken cancellationToken)
    {
      using (var pdfDocument = new Document(imageDescriptionResult.FilePath))
      {
        AddImageDescriptionsToDocument(pdfDocument, imageDescriptionResult.ImageDescriptions);

        var fileName = Path.GetFileName(imageDescriptionResult.FilePath);
        var outputPath = FileHelpers.GetUniqueFileName(outputDirectory, fileName);

        await pdfDocument.SaveAsync(outputPath, cancellationToken).ConfigureAwait(false);
      }
    }

    private static async Task AddImageDescriptionsInMemoryAsync(
      ImageDescriptionResult imageDescriptionResult,
      string outputDirectory,
      CancellationToken cancellationToken)
    {
      using (var memoryStream = new MemoryStream())
      {
        // The source document is serialized and reloaded so the stamps go onto a separate
        // Document, not onto the caller's in-memory instance.
        await imageDescriptionResult.PdfDocument.Document.SaveAsync(memoryStream, cancellationToken).ConfigureAwait(false);

        using (var pdfDocument = new Document(memoryStream))
        {
          AddImageDescriptionsToDocument(pdfDocument, imageDescriptionResult.ImageDescriptions);

          var outputPath = FileHelpers.GetUniqueFileName(outputDirectory, imageDescriptionResult.PdfDocument.Name);

          await pdfDocument.SaveAsync(outputPath, cancellationToken).ConfigureAwait(false);
        }
      }
    }

    #endregion
  }
}
