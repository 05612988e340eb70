/*
 * Loads a PDF into a Document, passes it to DocumentScrubber.bwih with false, saves the document
 * to the output and returns the flag that bwih produced.
 */
namespace DraneZo.Facades
{
    using DraneZo;
    using System.IO;

    public sealed class PdfJavaScriptStripper
    {
        public bool Strip(string inputFile, string outputFile)
        {
            using (Stream stream = File.OpenRead(inputFile))
            {
                using (Stream stream2 = new FileStream(outputFile, FileMode.Create))
                {
                    return this.Strip(stream, stream2);
                }
            }
        }

        public bool Strip(Stream inStream, Stream outStream)
        {
            using (Document document = new Document(inStream))
            {
                // The document is saved whatever flag comes back.
                bool flag2 = DocumentScrubber.bwih(document, false);
                document.Save(outStream);
                return flag2;
            }
        }
    }
}
