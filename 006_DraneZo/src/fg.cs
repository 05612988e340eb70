/*
 * Holds several small, unrelated internal helpers. Configuration-node types return their element
 * names from encoded string ids and copy or load their own state. PayloadCodec turns a bit-packed
 * binary layout into a byte-aligned one in a single pass: first Decode parses it, then Encode
 * writes it. The remaining types are a shared mode holder, a converter between argument kinds and
 * text, an all-pairs average distance, and composable boolean predicates whose And and Or stop
 * early.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;

internal sealed class CatalogDescriptor : ContainerNode2
{
    /// <summary>
    /// Returns a new, empty instance of this same node type rather than a parent taken from the
    /// tree.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new CatalogDescriptor();
    }

    internal static string GetDefaultTypeName()
    {
        return StringDecoder2.GetString(1580917000);
    }

    internal override string GetNodeName()
    {
        return GetDefaultTypeName();
    }

    /// <summary>
    /// A fresh five-element array is built on every call, so callers may change it without
    /// affecting later results.
    /// </summary>
    internal override string[] GetChildNames()
    {
        return new string[]
        {
            ExtensionDescriptor2.GetTypeName(),
            KeyNameItem.GetKeyName(),
            DefaultFontProvider.GetCodeName(),
            TypeDescriptor2.GetDisplayName(),
            DefaultDescriptor4.GetTitle()
        };
    }
}

internal sealed class ConfigValue : ConfigNode, IStringConverter
{
    /// <summary>
    /// Filled by Load from the XML context and copied by Clone, so a cloned node keeps the text the
    /// original was loaded with.
    /// </summary>
    private string rawValue;

    public string GetRawValue()
    {
        return rawValue;
    }

    public void SetRawValue(string value)
    {
        rawValue = value;
    }

    /// <summary>
    /// Looks up a child item by an encoded key and casts its value to string. A non-string value
    /// makes the cast throw, while a null value is returned as null.
    /// </summary>
    internal string ReadStoredText()
    {
        return (string)FindItem(StringDecoder2.GetString(1580374556)).GetValue();
    }

    internal void WriteStoredText(string value)
    {
        FindItem(StringDecoder2.GetString(1580374556)).SetValue(value);
    }

    internal string ReadSecondaryText()
    {
        return (string)FindItem(StringDecoder2.GetString(1580917849)).GetValue();
    }

    internal void WriteSecondaryText(string value)
    {
        FindItem(StringDecoder2.GetString(1580917849)).SetValue(value);
    }

    public override object Clone()
    {
        // The base clone copies inherited state, and the private field is then copied by hand.
        ConfigValue copy = (ConfigValue)base.Clone();
        copy.rawValue = rawValue;
        return copy;
    }

    internal override void Load(XmlContext context, XmlNode node)
    {
        // The raw value is taken from the node before the base class loads the rest of the node.
        rawValue = context.GetValue(node);
        base.Load(context, node);
    }

    internal override ConfigNode ParentNode()
    {
        return new ConfigValue();
    }

    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580670740);
    }

    /// <summary>
    /// The culture argument is ignored, and the stored raw text is returned unchanged.
    /// </summary>
    public string ToText(CultureInfo culture)
    {
        return rawValue;
    }

    /// <summary>
    /// Both strings are parsed with the invariant culture and compared as DateTime values, so two
    /// differently formatted strings for the same instant are equal. Any parse failure, including a
    /// null raw value, is caught and gives false.
    /// </summary>
    public bool TryParse(string value)
    {
        try
        {
            DateTime current = DateTime.Parse(rawValue, CultureInfo.InvariantCulture);
            return current.Equals(DateTime.Parse(value, CultureInfo.InvariantCulture));
        }
        catch (Exception)
        {
            return false;
        }
    }
}

internal sealed class ComponentResolver
{
    /// <summary>
    /// The result is cast straight to the interface. A null component is passed through as null,
    /// and a component of another type throws InvalidCastException.
    /// </summary>
    public static IEventDispatcher2 ResolveComponent(ServiceProvider provider)
    {
        return (IEventDispatcher2)provider.GetComponent(typeof(IEventDispatcher2));
    }
}

/// <summary>
/// Plain holder for an on/off flag and a label, with no validation of either.
/// </summary>
internal sealed class DisplayOptions
{
    private bool enabled;
    private string label;

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }
}

/// <summary>
/// Plain data holder with three 64-bit counters that have no range checks.
/// </summary>
internal sealed class UsageRecord
{
    long subscriptionId;
    long processedMB;
    long creditsUsed;

    public long SubscriptionId
    {
        get { return subscriptionId; }
        set { subscriptionId = value; }
    }

    public long ProcessedMB
    {
        get { return processedMB; }
        set { processedMB = value; }
    }

    public long CreditsUsed
    {
        get { return creditsUsed; }
        set { creditsUsed = value; }
    }
}

/// <summary>
/// Reads a header of three big-endian UInt16 values (version, block count, channel count). Next
/// come four bytes per channel, one UInt16 table entry per channel, and then each block's header
/// followed by its bit-packed entries.
/// </summary>
internal sealed class PayloadCodec
{
    public static byte[] Decode(byte[] data)
    {
        BigEndianReader2 reader = new BigEndianReader2(data);
        ushort version = reader.ReadUInt16();
        ushort blockCount = reader.ReadUInt16();
        ushort channelCount = reader.ReadUInt16();

        ChannelParams[] channels = new ChannelParams[channelCount];
        for (int i = 0; i < channelCount; i++)
        {
            channels[i] = default(ChannelParams);
            channels[i].param0 = reader.ReadByte();
            channels[i].param1 = reader.ReadByte();
            channels[i].param2 = reader.ReadByte();
            channels[i].param3 = reader.ReadByte();
        }

        ushort[] table = new ushort[channelCount];
        for (int i = 0; i < channelCount; i++)
        {
            table[i] = reader.ReadUInt16();
        }

        ChannelBlock[] blocks = new ChannelBlock[blockCount];
        // The bit reader shares the same buffer. It is moved to the byte reader's position at each
        // block's entries, and afterwards the byte reader is moved to wherever the bit reader
        // stopped.
        BitReader2 bits = new BitReader2(data, true);
        for (int k = 0; k < blockCount; k++)
        {
            ChannelBlock block = new ChannelBlock();
            block.count = reader.ReadUInt16();
            blocks[k] = block;
            // The two scale values are used only to rebuild the entries and are not kept in the
            // output.
            short scaleX = reader.ReadInt16();
            short scaleY = reader.ReadInt16();
            bits.SetBytePosition(reader.GetPosition());

            block.entries = new ResidualEntry[block.count];
            // Positions increase from a base of 8: each entry adds its signed step to one past the
            // previous position. For example, steps 0, 0 and 3 give positions 8, 9 and 13.
            int previous = 8;
            for (int e = 0; e < block.count; e++)
            {
                sbyte step = ReadSignedRun(bits);
                sbyte offsetX = ReadSignedRun(bits);
                sbyte offsetY = ReadSignedRun(bits);
                int position = step + previous;
                // Adding 1024 before dividing by 2048 rounds the scaled value to the nearest whole
                // unit for non-negative products. For example, position 10 with scaleX 2048 gives
                // (20480 + 1024) / 2048 = 10.5, which truncates to 10. The y value is negated.
                int x = (int)(((double)position * scaleX + 1024d) / 2048d);
                int y = (int)(-((double)position * scaleY + 1024d) / 2048d);

                block.entries[e] = default(ResidualEntry);
                block.entries[e].position = (ushort)position;
                block.entries[e].deltaX = (short)(x + offsetX);
                block.entries[e].deltaY = (short)(y + offsetY);
                if (e == 0)
                {
                    // Only the low eight bits of the first and last positions are kept in these
                    // byte fields.
                    block.first = (byte)position;
                }
                block.last = (byte)position;
                previous = position + 1;
            }

            reader.SetPosition(bits.GetBytePosition());
        }

        // Each byte of input must be consumed exactly. Trailing or missing bytes raise an
        // exception instead of producing output.
        if (reader.GetPosition() != data.Length)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580594794));
        }

        // The version is checked only inside Encode, so an unsupported version is reported after
        // the whole input has been parsed.
        return Encode(version, channels, table, blocks);
    }

    private static byte[] Encode(ushort version, ChannelParams[] channels, ushort[] table, ChannelBlock[] blocks)
    {
        if (version != 0 && version != 1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580594691));
        }

        // The size is 6 header bytes, 4 per channel, 2 per table entry, and 4 per block header
        // (count plus first and last bytes), plus 6 per entry. For example, 1 channel and 1 block
        // with 2 entries gives 6 + 4 + 2 + 4 + 12 = 28.
        int length = 6 + 4 * channels.Length + 2 * table.Length + 4 * blocks.Length;
        for (int i = 0; i < blocks.Length; i++)
        {
            length += blocks[i].entries.Length * 6;
        }

        byte[] output = new byte[length];
        BufferWriter writer = new BufferWriter(output);
        writer.WriteUInt16(version);
        writer.WriteUInt16((ushort)blocks.Length);
        writer.WriteUInt16((ushort)channels.Length);

        for (int i = 0; i < channels.Length; i++)
        {
            ChannelParams channel = channels[i];
            writer.WriteByte(channel.param0);
            writer.WriteByte(channel.param1);
            writer.WriteByte(channel.param2);
            writer.WriteByte(channel.param3);
        }

        for (int i = 0; i < table.Length; i++)
        {
            writer.WriteUInt16(table[i]);
        }

        // Each block is written as its count, first and last bytes, then fixed-width entries. This
        // is the reverse of the variable-length bit form that Decode reads.
        for (int i = 0; i < blocks.Length; i++)
        {
            ChannelBlock block = blocks[i];
            writer.WriteUInt16(block.count);
            writer.WriteByte(block.first);
            writer.WriteByte(block.last);
            for (int j = 0; j < block.entries.Length; j++)
            {
                ResidualEntry entry = block.entries[j];
                writer.WriteUInt16(entry.position);
                writer.WriteInt16(entry.deltaX);
                writer.WriteInt16(entry.deltaY);
            }
        }

        return output;
    }

    /// <summary>
    /// Reads a unary magnitude, counting 1-bits until a 0-bit. A nonzero magnitude is followed by
    /// one sign bit, where 0 means negative. For example, bits 1,1,0,0 give -2, bits 1,0,1 give +1,
    /// and a single 0 gives 0 with no sign bit.
    /// </summary>
    private static sbyte ReadSignedRun(BitReader2 bits)
    {
        sbyte value = 0;
        while (bits.ReadBit())
        {
            value++;
        }

        if (value != 0 && !bits.ReadBit())
        {
            value *= -1;
        }
        return value;
    }

    private struct ChannelParams
    {
        public byte param0;
        public byte param1;
        public byte param2;
        public byte param3;
    }

    private sealed class ChannelBlock
    {
        public ushort count;
        public byte first;
        public byte last;
        public ResidualEntry[] entries;
    }

    private struct ResidualEntry
    {
        public ushort position;
        public short deltaX;
        public short deltaY;
    }
}

internal sealed class DefaultCommand : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580656448);
    }

    /// <summary>
    /// Only the closing step does any work, loading bindings for this element. The begin and
    /// content steps emit nothing.
    /// </summary>
    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void EmitContent(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}

/// <summary>
/// Maps each argument kind to its text form and back. Any kind other than the three handled ones
/// makes ToText throw.
/// </summary>
internal static class ModeConverter3
{
    public static string ToText(ArgumentDescriptor.ArgumentKind kind)
    {
        switch (kind)
        {
            case ArgumentDescriptor.ArgumentKind.Required:
                return StringDecoder2.GetString(1580453923);
            case ArgumentDescriptor.ArgumentKind.Optional:
                return StringDecoder2.GetString(1580272510);
            case ArgumentDescriptor.ArgumentKind.Repeated:
                return StringDecoder2.GetString(1580272387);
        }
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    /// <summary>
    /// Matches exact, case-sensitive text against the same strings that ToText produces, and leaves
    /// the default kind when nothing matches.
    /// </summary>
    public static bool TryParseStrict(string text, out ArgumentDescriptor.ArgumentKind kind)
    {
        if (text == StringDecoder2.GetString(1580453923))
        {
            kind = ArgumentDescriptor.ArgumentKind.Required;
            return true;
        }
        if (text == StringDecoder2.GetString(1580272510))
        {
            kind = ArgumentDescriptor.ArgumentKind.Optional;
            return true;
        }
        if (text == StringDecoder2.GetString(1580272387))
        {
            kind = ArgumentDescriptor.ArgumentKind.Repeated;
            return true;
        }

        kind = default(ArgumentDescriptor.ArgumentKind);
        return false;
    }

    /// <summary>
    /// Lower-cases the input before comparing, so a null input throws. For the optional and
    /// repeated kinds it compares against different encoded strings than the strict version.
    /// </summary>
    public static bool TryParse(string text, out ArgumentDescriptor.ArgumentKind kind)
    {
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580453923))
        {
            kind = ArgumentDescriptor.ArgumentKind.Required;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580272420))
        {
            kind = ArgumentDescriptor.ArgumentKind.Optional;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580272585))
        {
            kind = ArgumentDescriptor.ArgumentKind.Repeated;
            return true;
        }

        kind = default(ArgumentDescriptor.ArgumentKind);
        return false;
    }
}

internal sealed partial class ModeSelector
{
    /// <summary>
    /// Created on the first GetInstance call and shared by every later caller, so a mode set
    /// through one reference is seen through all.
    /// </summary>
    private static ModeSelector instance;

    private ConfigKey mode;

    internal string GetModeLabel()
    {
        switch (mode)
        {
            case ConfigKey.Standard:
                return StringDecoder2.GetString(1580726857);
            case ConfigKey.Extended:
                return StringDecoder2.GetString(1580726898);
            // Any mode value other than the two named ones uses the standard label.
            default:
                return StringDecoder2.GetString(1580726857);
        }
    }

    internal ConfigKey GetMode()
    {
        return mode;
    }

    internal void SetMode(ConfigKey value)
    {
        mode = value;
    }

    internal static ModeSelector GetInstance()
    {
        if (instance == null)
            instance = new ModeSelector();
        return instance;
    }
}

internal sealed class KernelAverager<T> : IMetricComparer<T>
{
    private readonly IDistanceMetric<T> kernel;

    public KernelAverager(IDistanceMetric<T> kernel)
    {
        this.kernel = kernel;
    }

    public IDistanceMetric<T> Kernel
    {
        get { return kernel; }
    }

    /// <summary>
    /// Averages the kernel distance over every pair drawn from the two sequences, which costs
    /// count(a) times count(b) kernel calls. When either sequence is empty the sum 0 is divided by
    /// 0, which gives NaN for double division.
    /// </summary>
    public double Distance(Rope<T> a, Rope<T> b)
    {
        double total = 0;
        foreach (T x in a)
            foreach (T y in b)
                total += Kernel.Distance(x, y);
        return total / (a.GetCount() * b.GetCount());
    }
}

internal abstract class BoolExpression<T>
{
    public abstract bool Evaluate222(T value);

    public BoolExpression<T> And(BoolExpression<T> other)
    {
        return new AndExpression<T>(this, other);
    }

    public BoolExpression<T> Or(BoolExpression<T> other)
    {
        return new OrExpression<T>(this, other);
    }

    public BoolExpression<T> Not()
    {
        return new NotExpression<T>(this);
    }

    /// <summary>
    /// These operators build the same tree nodes as And, Or and Not, so a &amp; b and a.And(b)
    /// evaluate the same way.
    /// </summary>
    public static BoolExpression<T> operator &(BoolExpression<T> a, BoolExpression<T> b)
    {
        return new AndExpression<T>(a, b);
    }

    public static BoolExpression<T> operator |(BoolExpression<T> a, BoolExpression<T> b)
    {
        return new OrExpression<T>(a, b);
    }

    public static BoolExpression<T> operator !(BoolExpression<T> a)
    {
        return a.Not();
    }

    private sealed class OrExpression<C> : BoolExpression<C>
    {
        private readonly BoolExpression<C> left;
        private readonly BoolExpression<C> right;

        internal OrExpression(BoolExpression<C> a, BoolExpression<C> b)
        {
            left = a;
            right = b;
        }

        public override bool Evaluate222(C value)
        {
            // Short-circuits: the right operand is not evaluated once the left one is true.
            if (left.Evaluate222(value))
                return true;
            return right.Evaluate222(value);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            // The text form is the left operand's ToString, an encoded separator, and the right
            // operand's ToString. No brackets are added, so the grouping of nested expressions
            // does not show in the text.
            builder.Append(left);
            builder.Append(StringDecoder2.GetString(1580464316));
            builder.Append(right);
            return builder.ToString();
        }
    }

    private sealed class AndExpression<C> : BoolExpression<C>
    {
        private readonly BoolExpression<C> left;
        private readonly BoolExpression<C> right;

        public AndExpression(BoolExpression<C> a, BoolExpression<C> b)
        {
            left = a;
            right = b;
        }

        public override bool Evaluate222(C value)
        {
            // Short-circuits: the right operand is not evaluated once the left one is false.
            if (!left.Evaluate222(value))
                return false;
            return right.Evaluate222(value);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append(left);
            builder.Append(StringDecoder2.GetString(1580464272));
            builder.Append(right);
            return builder.ToString();
        }
    }

    private sealed class NotExpression<C> : BoolExpression<C>
    {
        private readonly BoolExpression<C> inner;

        internal NotExpression(BoolExpression<C> a)
        {
            inner = a;
        }

        public override bool Evaluate222(C value)
        {
            return !inner.Evaluate222(value);
        }

        public override string ToString()
        {
            // The text form is an encoded prefix, the inner expression, and then a closing
            // parenthesis.
            return new StringBuilder(StringDecoder2.GetString(1580464293)).Append(inner).Append(')').ToString();
        }
    }
}
