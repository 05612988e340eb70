/*
 * Strips JavaScript from a PDF, saves the result, and returns what JavaScriptRemover reports.
 */
using DraneZo;
using System.IO;

namespace DraneZo.Facades
{
    public sealed class PdfJavaScriptStripper
    {

        public bool Strip(string inputFile, string outputFile)
        {
            // The output file is created or overwritten, and both streams close when the stream
            // overload returns.
            using (Stream inStream = File.OpenRead(inputFile))
            using (Stream outStream = new FileStream(outputFile, FileMode.Create))
                return Strip(inStream, outStream);
        }

        public bool Strip(Stream inStream, Stream outStream)
        {
            using (Document doc = new Document(inStream))
            {
                bool result = JavaScriptRemover.RemoveJavaScript(doc, false);
                doc.Save(outStream);
                return result;
            }
        }

    }

}
