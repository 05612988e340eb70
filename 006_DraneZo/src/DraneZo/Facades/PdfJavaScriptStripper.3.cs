/*
 * Loads a PDF, runs vfn.fhac on the document, saves it to the output and returns that call's
 * boolean; the file overload opens both files and delegates to the stream overload.
 */
using System.IO;

namespace DraneZo.Facades
{
	public sealed class PdfJavaScriptStripper
	{
		public bool Strip(string inputFile, string outputFile)
		{
			using Stream inStream = File.OpenRead(inputFile);
			FileStream fileStream = new FileStream(outputFile, FileMode.Create);
			using (Stream outStream = fileStream)
			{
				return Strip(inStream, outStream);
			}
		}

		public bool Strip(Stream inStream, Stream outStream)
		{
			using Document document = new Document(inStream);
			bool result = vfn.fhac(document, false);
			document.Save(outStream);
			return result;
		}
	}
}
