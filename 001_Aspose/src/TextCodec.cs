/// <summary>
/// Pairs a label string with a delegate that encodes characters into bytes. Three shared instances
/// each bind a string-table label to one CharEncoders method. Encode forwards the char array to
/// that delegate, and Text returns the label. Because the constructor is private, only these static
/// instances are created.
/// </summary>
internal sealed class TextCodec : ITextEncoder
{
    private readonly string text;

    private readonly CharEncoder encoder;

    public static readonly ITextEncoder TextEncoderA = new TextCodec(StringTable.GetString(-301846486), new CharEncoder(CharEncoders.EncodeA));

    public static readonly ITextEncoder TextEncoderB = new TextCodec(StringTable.GetString(-301846490), new CharEncoder(CharEncoders.EncodeB));

    public static readonly ITextEncoder TextEncoderC = new TextCodec(StringTable.GetString(-301846509), new CharEncoder(CharEncoders.EncodeC));

    public byte[] Encode(char[] p0)
    {
        return encoder(p0);
    }

    private TextCodec(string text, CharEncoder encoder)
    {
        this.text = text;
        this.encoder = encoder;
    }

    public string Text
    {
        get
        {
            return this.text;
        }
    }

    private delegate byte[] CharEncoder(char[] p0);
}
