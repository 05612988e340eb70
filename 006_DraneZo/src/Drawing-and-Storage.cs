/*
 * Splits packed integers and bytes into fields. Each value is turned into a bit string, and
 * substrings are parsed in base 2, mapped, and written to a BitWriter. Subclasses supply the
 * argument handlers. A small entry point reads from a two-byte stream. A document type node keeps
 * four strings fixed at construction and builds its text form from them.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

internal abstract class InstructionDecoder
{
    internal abstract void ApplyIntArgument(BitReader reader, BitWriter writer, int value);

    internal abstract void ApplyStringArgument(BitReader reader, BitWriter writer, string value);

    internal abstract void ApplyPointArgument(BitReader reader, PointValue point);

    internal abstract void ApplyPointPairArgument(BitReader reader, PointValue start, PointValue end);

    internal static void DecodeTriplet(Instruction instruction, BitWriter writer)
    {
        writer.__n92a694d5353ebfca100c8291(InstructionParts.bxyc(instruction));
        writer.__n6262703675040c835b47c973(InstructionParts.bxyd(instruction));
        writer.__na008a0380c5b5ce6998b4336(InstructionParts.bxye(instruction));
    }

    /// <summary>
    /// Reads three fields by their position in the bit string: the characters from index 31 on, two
    /// characters at 28-29 and four at 23-26. Each field goes through its own mapping.
    /// </summary>
    internal static void DecodeOpcode(int value, BitWriter writer)
    {
        string bits = BitStringHelper.bfxu(value);
        writer.__n678231623d5a8ad2db7fc905(ValueMapper.fpdh(Convert.ToInt32(bits.Substring(31), 2)));
        writer.__ne196de8550c205f30d7cea86(ValueMapper.fpcz(Convert.ToInt32(bits.Substring(28, 2), 2)));
        writer.__n79d07893f70c215441abc723(ValueMapper.fpdd(Convert.ToInt32(bits.Substring(23, 4), 2)));
    }

    internal static void DecodeOperand(byte[] data, BitWriter writer)
    {
        string lowBits = BitStringHelper.bfxu(data[0]);
        // Byte 1's bits come first, so byte 1 is the high-order part. The first four characters
        // form one field and the rest form the code.
        string bits = BitStringHelper.bfxu(data[1]) + lowBits;
        writer.__n36482c64268b5c7a93ddf8fb(ValueMapper.fpdf(Convert.ToInt32(bits.Substring(0, 4), 2)));
        int code = Convert.ToInt32(bits.Substring(4), 2);
        string name = NameLookup.afwh(code);
        // An unknown code falls back to the code plus a value mapped from the writer, written as
        // decimal text.
        if (name == null)
        {
            name = (code + ValueMapper.fpdg(writer.__n75ad57c8f963482b2586e111())).ToString();
        }
        writer.__n02809563e2b447f35f54809f(name);
    }

    internal static void DecodeFlagOperand(int value, BitWriter writer)
    {
        string bits = BitStringHelper.bfxu(value);
        // Characters 8-30 give a number, and character 0 being '0' sets the flag to true.
        // Characters 1-6 give a 6-bit value (0 to 63) that is cast directly to a char.
        writer.__n98b0b8edb2e6b0103317c26f(Convert.ToInt32(bits.Substring(8, 23), 2));
        writer.__n8375d0937f89bc325130d6c0(Convert.ToInt32(bits.Substring(0, 1), 2) == 0);
        int character = Convert.ToInt32(bits.Substring(1, 6), 2);
        writer.__nc83912fa5ae9aea4fe09c7ec((char)character);
    }

    /// <summary>
    /// Drops every '\0'. A null text throws NullReferenceException at ToCharArray.
    /// </summary>
    internal static string StripNulChars(string text)
    {
        StringBuilder builder = new StringBuilder();
        foreach (char c in text.ToCharArray())
        {
            if (c != 0)
            {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    [STAThread]
    public static void Main(string[] args)
    {
        // Reads from the bytes 15 and 0 and prints the result as an integer.
        BitReader reader = new BitReader(new MemoryStream(new byte[] { 15, 0 }));
        Console.Out.WriteLine((int)reader.etmp());
    }
}

/// <summary>
/// Immutable node: name, public id, system id and internal subset are fixed by the constructor.
/// </summary>
[ComVisible(true)]
[ElementMarker]
[XmlName("DocumentType")]
[Validation(ValidationMode.Strict)]
internal sealed class DocumentTypeNode : LeafNode
{
    private readonly string name;
    private readonly string publicId;
    private readonly string systemId;
    private readonly string internalSubset;

    public DocumentTypeNode(string name, string publicId, string systemId, string internalSubset, OwnerContext2 owner) : base(owner)
    {
        this.name = name;
        this.publicId = publicId;
        this.systemId = systemId;
        this.internalSubset = internalSubset;
    }

    [XmlName("name")]
    public string Name
    {
        get { return name; }
    }

    [XmlName("publicId")]
    public string PublicId
    {
        get { return publicId; }
    }

    [XmlName("systemId")]
    public string SystemId
    {
        get { return systemId; }
    }

    [XmlName("internalSubset")]
    public string InternalSubset
    {
        get { return internalSubset; }
    }

    public override string NodeName
    {
        get { return Name; }
    }

    public override ushort NodeType
    {
        // 10 is the DOM node type constant for a document type node.
        get { return 10; }
    }

    public override string ToString()
    {
        // Uses a pooled builder; the text is copied out before the builder goes back to the pool,
        // which must be its last use. The public and system ids are added only when non-empty, and
        // '>' closes the text.
        StringBuilder builder = StringBuilderPool.cqdx();
        builder.AppendFormat(StringTable.bjbg(391329535), name);
        if (!string.IsNullOrEmpty(publicId))
        {
            builder.AppendFormat(StringTable.bjbg(391329027), publicId);
        }
        if (!string.IsNullOrEmpty(systemId))
        {
            builder.AppendFormat(StringTable.bjbg(391329047), systemId);
        }
        builder.Append('>');
        string result = builder.ToString();
        StringBuilderPool.cqdy(builder);
        return result;
    }
}
