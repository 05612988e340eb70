/// <summary>
/// Runs an InflateDecoder over a slice of an InputSource through a BitReader. It keeps a 256-entry
/// code table, a window position and a bit buffer, and the decoder updates these in place. The
/// constructor positions the reader at start with a span of (end - start) times source.axgt();
/// ReadAll then drives the decoder while czem returns true.
/// </summary>
internal sealed class CompressedReader
{
    private readonly BitReader reader;

    private int windowPosition;

    private int bitBuffer;

    private int[] codeTable;

    private int outputLength;

    public CompressedReader(InputSource source, int start, int end)
    {
        int[] array = new int[256];
        SetWindowPosition(0);
        SetBitBuffer(0);
        SetCodeTable(array);
        reader = new BitReader(source);
        reader.czew(start);
        reader.czes((end - start) * source.axgt());
        wtk.ftiq<int>(GetCodeTable(), 0);
        // A start of 0 sets the output length to 20, and any other start sets it to 0; ReadAll
        // passes that value to czeo on each pass.
        if (start != 0)
        {
            SetOutputLength(0);
        }
        else
        {
            SetOutputLength(20);
        }
    }

    public int[] GetCodeTable()
    {

        return codeTable;
    }

    public void SetCodeTable(int[] value)
    {
        codeTable = value;
    }

    public int GetWindowPosition()
    {

        return windowPosition;
    }

    public void SetWindowPosition(int value)
    {
        windowPosition = value;
    }

    public int GetBitBuffer()
    {

        return bitBuffer;
    }

    public void SetBitBuffer(int value)
    {
        bitBuffer = value;
    }

    public int GetOutputLength()
    {

        return outputLength;
    }

    public void SetOutputLength(int value)
    {
        outputLength = value;
    }

    public bool ReadAll()
    {
        // If czel is true the method returns true without decoding; otherwise the loop runs at
        // least once, and the result reflects only the last pass's czeo value, with nonzero
        // meaning true.
        bool result = true;
        if (reader.czel())
        {
            return result;
        }
        byte[] array = new byte[32];
        InflateDecoder decoder = new InflateDecoder(reader);
        do
        {
            reader.czek(array);
            decoder.gfiw(GetCodeTable(), ref windowPosition, ref bitBuffer);
            result = (reader.czeo(GetOutputLength()) != 0);
        }
        while (reader.czem());
        return result;
    }
}
