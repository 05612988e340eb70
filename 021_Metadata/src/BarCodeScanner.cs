/*
 * Scans the whole stream for barcodes of every type the recognition library supports and returns
 * each one's code text and type name as a BarCodeResult2. The stream is kept by reference from the
 * constructor and is read again on every call.
 */
using Aspose.BarCode.BarCodeRecognition;

/// <summary>
/// Reads barcodes found in the contents of a stream.
/// </summary>
internal sealed class BarCodeScanner
{
    private static readonly Aspose.BarCode.BarCodeRecognition.BaseDecodeType[] DecodeTypes = new Aspose.BarCode.BarCodeRecognition.BaseDecodeType[]
        {
                Aspose.BarCode.BarCodeRecognition.DecodeType.AllSupportedTypes,
        };

    private readonly System.IO.Stream stream;

    public BarCodeScanner(System.IO.Stream input)
    {
        ArgumentGuard.ThrowIfNull(input, StringTable.GetTagName(-510271535));
        this.stream = input;
    }

    public BarCodeResult2[] ReadAll()
    {
        // Rewinds first so that repeated calls, or a stream already read by other code, are
        // scanned from the start. The stream must therefore be seekable.
        this.stream.Seek(0, System.IO.SeekOrigin.Begin);
        var result = new System.Collections.Generic.List<BarCodeResult2>();
        using (BarCodeReader barCode = new BarCodeReader(this.stream, DecodeTypes))
        {
            var barCodes = barCode.ReadBarCodes();
            for (int i = 0; i < barCodes.Length; i++)
            {
                Aspose.BarCode.BarCodeRecognition.BarCodeResult temp = barCodes[i];
                result.Add(new BarCodeResult2(temp.CodeText, temp.CodeTypeName));
            }
        }

        return result.ToArray();
    }
}
