/*
 * Strips JavaScript from a PDF: the path overload opens the input and creates or overwrites the
 * output, then the stream overload loads the Document, removes scripts, saves it and returns the
 * result.
 */
using System.IO;

namespace DraneZo.Facades
{
  public sealed class PdfJavaScriptStripper
  {
    public bool Strip(string inputFile, string outputFile)
    {
      using (Stream inStream = File.OpenRead(inputFile))
        using (Stream outStream = new FileStream(outputFile, FileMode.Create))
          return Strip(inStream, outStream);
    }

    public bool Strip(Stream inStream, Stream outStream)
    {
      using (Document document = new Document(inStream))
      {
        bool result = ScriptRemover.removeJS(document, false);
        document.Save(outStream);
        return result;
      }
    }

  }

}
