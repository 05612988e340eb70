/*
 * Splits a PDF into single-page documents, one per configured output. Process checks the options
 * type and hands off to Split, which loads the document and copies page i + 1 into new document i.
 * Each new document is saved into the stream hccx returns for index i, and each output is then
 * wrapped as a file or stream result in the same order.
 */
using System;
using System.IO;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class for splitting PDF documents into pages.
  /// </summary>
  public class Splitter : IPlugin
  {
    /// <summary>
    /// Split document into pages.
    /// </summary>
    /// <param name="options">Options to split PDF.<br/>Options type is <see cref="SplitOptions"/></param>
    /// <exception cref="System.ArgumentException">
    ///   options is null
    /// </exception>
    /// <exception cref="System.InvalidOperationException">
    ///   options is not type of <see cref="SplitOptions"/>
    /// </exception>
    public ResultContainer Process(IPluginOptions options)
    {
      if (options == null)
        throw new ArgumentException(
        "options", "options");
      if (!(options is SplitOptions))
        throw new InvalidOperationException(
        "options is not type of SplitOptions");
      return Split((options as SplitOptions));
    }

    private ResultContainer Split(SplitOptions options)
    {
      int i;
      ResultContainer
      result = new ResultContainer();

      Stream inputStream = null;
      Stream[] outputStreams = null;
      try
      {
        // Streams are handed to hcct and hccs in the finally block, as the CloseInputStreams and
        // CloseOutputStreams flags say, even if loading or saving throws.
        inputStream = options.hccu(0, options);

        Document
        doc = options.hccq(inputStream, DocumentFormatKind.Splitter, null);
        Document[] splitDocs = Split(doc, options);

        outputStreams = new Stream[splitDocs.Length];

        for (i = 0; i < outputStreams.Length; i++)
        {
          outputStreams[i] = options.hccx(i);
          splitDocs[i].Save(outputStreams[i]);
        }
      }
      finally
      {
        if (options.CloseInputStreams)
          options.hcct(inputStream);
        if (options.CloseOutputStreams)
          options.hccs(outputStreams);
      }

      // Results are matched to outputs by index, so outputStreams[i] belongs to Outputs[i]; a
      // stream result carries the stream written above, after hccs has already received it when
      // CloseOutputStreams is set.
      for (i = 0; i < options.Outputs.Count; i++)
      {
        IOperationResult
        opResult = null;

        IDataSource
        output = options.Outputs[i];

        switch (output.DataType)
        {
          case DataType.File:
            opResult = new FileResult(
            (output as FileDataSource).Path);
            break;

          case DataType.Stream:
            opResult = new StreamResult(
            outputStreams[i]);
            break;
        }

        result.ResultCollection.Add(opResult);
      }

      return result;
    }

    private Document[] Split(Document doc, OrganizerBaseOptions options)
    {
      // The output count decides how many pages are taken: with three outputs, the pages at index
      // 1, 2 and 3 are copied and any later pages are left out.
      int outputCount = options.Outputs.Count;
      Document[] splitDocs = new Document[outputCount];

      for (int i = 0; i < outputCount; i++)
      {
        Document
        splitDoc = new Document();
        splitDoc.gxnh(DocumentFormatKind.Splitter);
        splitDoc.Pages.Add(doc.Pages[i + 1]);

        splitDocs[i] = splitDoc;
      }

      return splitDocs;
    }
  }
}
