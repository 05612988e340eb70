/// <summary>
/// Acts as a GuardedDecoder with two child decoders, a BytecodeWriter and a HexDecodingFilter, and
/// gathers what they produce. When a BytecodeWriter is attached, its output is added to the entry
/// collection; when a HexDecodingFilter is attached, its output becomes the payload. Its own
/// matching is permissive: TryMatchAt succeeds at any position with an empty result, and FindMatch
/// succeeds only at the last input index. In this class only Reset creates the entry collection, so
/// Reset must have run before a BytecodeWriter is attached.
/// </summary>
internal sealed class ContainerTable 
    : GuardedDecoder
{
    private byte[] payload;

    private EntryCollection entries;

    public ContainerTable(ParseOptions font)
        : base(font, null)
    {
        GuardedDecoder[] localSubrsStandart_All = new GuardedDecoder[]
        {
            new BytecodeWriter(font, this, true, true),
            new HexDecodingFilter(font, this) };

        SetChildren(localSubrsStandart_All);

        this.Suffixes = new byte[][] { };
        this.Prefixes = new byte[][] { };
    }

    public byte[] GetPayload()
    {
        return this.payload;
    }

    public void SetPayload(byte[] value)
    {
        this.payload = value;
    }

    public EntryCollection GetEntries()
    {
        return this.entries;
    }

    public void SetEntries(EntryCollection value)
    {
        this.entries = value;
    }

    public void ReadFirstValue()
    {
        int nominalWidth;
        byte[] charstring;
        // TryMatchAt always succeeds here and returns a width of 0, so Search always starts from
        // position 0.
        if (this.TryMatchAt(0, out charstring, out nominalWidth))
        {
            this.Search(nominalWidth, out var currentWidth);
        }
    }

    protected override bool TryMatchAt(int glyphIndex, out byte[] charstring, out int nominalWidth)
    {
        nominalWidth = glyphIndex;
        charstring = new byte[0];
        return true;
    }

    protected override byte[] FindMatch(int glyphIndex, out int nominalWidth)
    {
        nominalWidth = -1;
        // Example: with an input of length 10, only index 9 returns an empty array and width 9.
        // Every other index returns null and -1.
        if (glyphIndex == this.Input.Length - 1)
        {
            nominalWidth = glyphIndex;
            return new byte[0];
        }

        return null;
    }

    public override void Reset()
    {
        this.SetEntries(new EntryCollection());
        this.SetPayload(null);
        base.Reset();
    }

    protected override void Advance(int glyphIndex)
    {
        base.Advance(glyphIndex);
    }

    public override void OnAttach(object token)
    {
        var newToken = token as BytecodeWriter;
        if (newToken != null)
        {
            this.GetEntries().Add(newToken.GetOutput());
        }
        var op = token as HexDecodingFilter;
        if (op != null)
        {
            this.SetPayload(op.GetOutput());
        }

        base.OnAttach(token);
    }
}
