/*
 * Loads a document from the input stream, runs ScriptStripper over it, saves the result to the
 * output stream and returns the stripper's flag; the file overload opens both streams first.
 */
using System.IO;

namespace DraneZo.Facades
{
  public sealed class PdfJavaScriptStripper
  {
    public bool Strip(string inputFile, string outputFile)
    {
      using Stream stream = File.OpenRead(inputFile);
      using Stream output = new FileStream(outputFile, FileMode.Create);
      return this.Strip(stream, output);
    }

    public bool Strip(Stream inStream, Stream outStream)
    {
      using (Document document = new Document(inStream))
      {
        bool flag = ScriptStripper.StripDocumentScripts(document, false);
        // The document is saved whatever flag was returned.
        document.Save(outStream);
        return flag;
      }
    }
  }
}
