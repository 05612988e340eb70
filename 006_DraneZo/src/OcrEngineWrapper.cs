/*
 * Runs Aspose.OCR over one image at a time and returns the first result as text. Both recognition
 * methods check disposal, map the OcrLanguage to the Aspose language, and return an empty string
 * when the engine yields no result. RecognizeImage goes through hOCR output and decodes it with
 * the charset that output declares. After Dispose, every recognition call throws
 * ObjectDisposedException.
 */
using Aspose.OCR;
using Aspose.OCR.Models.PreprocessingFilters;
using DraneZo.Ocr;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

/// <summary>
/// OCR engine implementation using Aspose.OCR library.
/// </summary>
internal sealed class OcrEngineWrapper : IOcrEngine, IDisposable
{
    private readonly AsposeOcr _ocrEngine;
    private bool _disposed;

    /// <summary>
    /// The engine is created here and passed to InstanceLocator.Dispatch with onlineMode before any
    /// recognition runs.
    /// </summary>
    internal OcrEngineWrapper(bool onlineMode)
    {
        _ocrEngine = new AsposeOcr();
        InstanceLocator.Dispatch(_ocrEngine, onlineMode, string.Empty);
    }

    public string RecognizeText(MemoryStream stream, OcrLanguage language)
    {
        ThrowIfDisposed();

        if (stream == null)
        {
            throw new ArgumentNullException(nameof(stream));
        }

        using (var ocrInput = new OcrInput(InputType.SingleImage))
        {
            ocrInput.Add(stream);

            var settings = new RecognitionSettings
            {
                Language = OcrLanguageExtensions.ToAsposeLanguage(language),
            };

            var results = _ocrEngine.Recognize(ocrInput, settings);

            return results.Count > 0 ? results[0].RecognitionText : string.Empty;
        }
    }

    public string RecognizeImage(System.Drawing.Image image, OcrLanguage language)
    {
        ThrowIfDisposed();

        if (image == null)
        {
            throw new ArgumentNullException(nameof(image));
        }

        // The image is copied into a Bitmap and encoded as PNG in memory. Position is reset to 0
        // so the OCR input reads from the start rather than from the end of the written data.
        using (var memoryStream = new MemoryStream())
        using (Bitmap bitmap = new Bitmap(image))
        {
            bitmap.Save(memoryStream, ImageFormat.Png);
            memoryStream.Position = 0;

            using (var ocrInput = new OcrInput(InputType.SingleImage))
            {
                ocrInput.Add(memoryStream);

                var settings = new RecognitionSettings
                {
                    Language = OcrLanguageExtensions.ToAsposeLanguage(language),
                };

                var results = _ocrEngine.Recognize(ocrInput, settings);

                if (results.Count == 0)
                {
                    return string.Empty;
                }

                using (var hocrStream = new MemoryStream())
                {
                    // Unlike RecognizeText, the first result is saved as an hOCR document and its
                    // bytes decoded, rather than read through RecognitionText.
                    results[0].Save(hocrStream, SaveFormat.HocrDocument);

                    return DecodeHocr(hocrStream.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// _disposed is set only after the engine's Dispose returns; later calls return at once.
    /// </summary>
    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        _ocrEngine.Dispose();
        _disposed = true;
    }

    /// <summary>
    /// Looks for a charset only in the first 128 bytes, read as ASCII. A header holding
    /// charset=utf-8 followed by a double quote yields utf-8. No charset, or no closing quote
    /// within those bytes, leaves UTF-8. Encoding.GetEncoding throws for an unknown name.
    /// </summary>
    private static string DecodeHocr(byte[] stream)
    {
        int streamLength = Math.Min(stream.Length, 128);
        var header = Encoding.ASCII.GetString(stream, 0, streamLength);
        int encodingStart = header.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
        Encoding encoding = Encoding.UTF8;
        if (encodingStart >= 0)
        {
            // Skips the 8 characters in "charset=". The value is taken up to the
            // next double quote.
            encodingStart += 8;
            int encodingEnd = header.IndexOf('\"', encodingStart);
            if (encodingEnd > encodingStart)
            {
                encoding = Encoding.GetEncoding(header.Substring(encodingStart, encodingEnd - encodingStart));
            }
        }

        return encoding.GetString(stream);
    }

    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(OcrEngineWrapper));
        }
    }
}
