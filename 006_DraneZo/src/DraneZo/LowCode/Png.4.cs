using DraneZo.Devices;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class for converting pdf to png.
    /// </summary>
    public sealed class Png : PdfToImage
    {
        internal override string GetOutputExtension() => Operations.PngExtension;

        internal override void ConfigureDocument(Document doc)
        {
            // Sets the Png-specific flag in place of the base image flag; the base method is not
            // called.
            doc.SetProcessingFlags(ProcessingFlags.Png);
        }
    }
}
