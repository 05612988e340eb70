/// <summary>
/// Asks EbmlTreeReader whether the stream holds its format, then restores the stream position it
/// started from.
/// </summary>
internal static class FormatDetector {
    public static bool IsFormatDetected(System.IO.Stream stream) {
        long position = stream.Position;
        EbmlTreeReader reader = new EbmlTreeReader(stream);
        bool detected = reader.DetectFormat();
        stream.Position = position;
        return detected;
    }
}
