using System;
using System.IO;
using DraneZo;

namespace DraneZo.LowCode
{
  /// <summary>
  /// Converts PDF documents to Microsoft Word DOC format using DraneZo.LowCode.
  /// The converter implements IPlugin and processes options conforming to IPluginOptions,
  /// delivering its output as a ResultContainer.
  /// </summary>
  public sealed class DocConverter : IPlugin, System.IDisposable
  {
    /// <summary>Starts plugin execution with specified parameters.</summary>
    /// <param name="options">Additional parameters to run.</param>
    /// <returns>
    /// <see cref="T:DraneZo.LowCode.ResultContainer" /> contains execution results.
    /// </returns>
    public ResultContainer Process(IPluginOptions options)
    {
      // A null options value is rejected with ArgumentException before the type check, so null and
      // wrong-type options fail differently.
      if (options == null)
        throw new ArgumentException(ResourceStrings.gjzz(1336381203), ResourceStrings.gjzz(1336096182));
      PdfToDocOptions docOptions = options as PdfToDocOptions;
      // Non-null options of any type other than PdfToDocOptions get InvalidOperationException.
      if (docOptions == null)
        throw new InvalidOperationException(ResourceStrings.gjzz(1336096189));
      return this.ConvertToDoc(docOptions);
    }

    /// <summary>
    /// Executes the DOC conversion: loads the PDF, prepares DOC,
    /// writes result to file or stream, and returns a ResultContainer.
    /// </summary>
    /// <param name="options">Conversion options including output and metadata.</param>
    /// <returns>A container holding the converted result.</returns>
    private ResultContainer ConvertToDoc(PdfToDocOptions options)
    {
      // If there are no outputs, this empty container is returned.
      ResultContainer resultContainer = new ResultContainer();
      string path = string.Empty;
      System.IO.Stream stream2 = null;
      // Only the input at index 0 is read.
      System.IO.Stream stream1 = options.OpenInputStream(0);
      // The document is disposed when this block ends, after every output has been saved, so all
      // outputs are written from the same loaded document.
      using (Document document1 = this.LoadDocument(stream1))
      {
        if (document1 == null)
          return resultContainer;
        IOperationResult operationResult = null;
        // Outputs are handled in order, adding one result for each File or Stream output; any
        // other DataType adds no result.
        foreach (IDataSource output in options.Outputs)
        {
          switch (output.DataType)
          {
            case DataType.File:
              if (output is FileDataSource)
              {
                path = (output as FileDataSource).Path;
              }
              document1.Save(path, options.GetDocSaveOptions());
              operationResult = new FileResult((output as FileDataSource).Path);
              resultContainer.ResultCollection.Add(operationResult);
              break;
            case DataType.Stream:
              if (output is StreamDataSource)
              {
                stream2 = (output as StreamDataSource).Data;
              }
              // The output stream is not closed here; it is handed back inside the StreamResult
              // for the caller to use.
              document1.Save(stream2, options.GetDocSaveOptions());
              operationResult = new StreamResult(stream2);
              resultContainer.ResultCollection.Add(operationResult);
              break;
          }
        }
      }
      return resultContainer;
    }

    private Document LoadDocument(System.IO.Stream stream)
    {
      Document document = new Document(stream);
      document.hdcm(CachedResource.Doc);
      return document;
    }

    /// <summary>
    /// The converter holds no fields, so Dispose has nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
  }
}
