using System.IO;

namespace GalnoRas.Conversion.Integration.Ocr
{
    /// <summary>
    /// OCR processing connector. It allows to connect any find library to process OCR operations supported by GalnoRas.Conversion API.
    /// </summary>
    public interface IOcrConnector
    {
        /// <summary>
        /// Recognizes image via OCR Connector.
        /// </summary>
        /// <param name="imageStream">Input image stream <see cref="Stream"/>.</param>
        /// <returns>OCR recognized result.</returns>
        RecognizedImage Recognize(Stream imageStream);
    }
}
