/*
 * Builds a character set whose font name is the resolved name plus a bold or fixed-pitch suffix.
 * When the layout host is enabled, it also copies every added or loaded character into a code
 * table created from the metrics. Reads and additions go to the code table first and then to the
 * base set.
 */
using System.IO;
using System.Text;

internal sealed class CharMappingStream : CharacterSetBase
{
    private readonly ICodeTable codeTable;
    internal CharMappingStream(RenderContext4 context, FontStyle3 style, IFontMetrics metrics, FontKind kind) : base(context, style, metrics, kind)
    {
        fontName = BuildFontName();
        SetRanges(new AttributeWriter2(context, this));
        // The range start is MaxChar, and membership holds one flag for each code from 0 to
        // MaxChar inclusive, hence the +1.
        SetRangeStart((char)CharacterSetBase.MaxChar);
        SetMembership(new bool[CharacterSetBase.MaxChar + 1]);
        if (UsesCodeTable())
        {
            // The code table is created only when the layout host is enabled at construction, and
            // each later method repeats the same check before using it.
            codeTable = metrics.CreateKerning(false, false);
        }
    }

    internal override string DescribeKind()
    {
        return StringDecoder2.GetString(1580294027);
    }

    public override void ReadStream(Stream stream)
    {
        if (UsesCodeTable())
        {
            codeTable.Load(stream, true, false);
        }
        base.ReadStream(stream);
    }

    private bool UsesCodeTable()
    {
        return layoutHost.IsEnabled();
    }

    internal override void AddCharacters(string characters)
    {
        if (UsesCodeTable())
        {
            for (int i = 0; i < characters.Length; i++)
            {
                codeTable.AddChar(characters[i]);
            }
        }
        base.AddCharacters(characters);
    }

    private string BuildFontName()
    {
        StringBuilder pooledStringBuilder = StringBuilderPool.Rent();
        pooledStringBuilder.Append(ResolveName());
        // Bold combined with fixed pitch gets its own suffix rather than both single suffixes.
        if (IsBold() && IsFixedPitch())
        {
            pooledStringBuilder.Append(StringDecoder2.GetString(1580294043));
        }
        else if (IsBold())
        {
            pooledStringBuilder.Append(StringDecoder2.GetString(1580294053));
        }
        else if (IsFixedPitch())
        {
            pooledStringBuilder.Append(StringDecoder2.GetString(1580294073));
        }
        // ToString runs before the builder goes back to the pool, because a returned builder may
        // be reused.
        string result = pooledStringBuilder.Replace(StringDecoder2.GetString(1580706615), string.Empty).ToString();
        StringBuilderPool.Return(pooledStringBuilder);
        return result;
    }
}
