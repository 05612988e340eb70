/*
 * Holds four separate types: a byte reader over a System.IO.Stream, a decoder exception carrying
 * an offset, a container builder, and a formula renderer. The reader sets EndReached and throws a
 * wrapped EndOfData when input runs out, so callers never see a -1 or 0 result; its fields and
 * Close are also reachable through numeric-id field and method dispatch. The container builder
 * turns each definition entry into a child node chosen by the entry's kind. The renderer parses
 * the group that follows its command and appends a horizontal line spanning that group's width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal class StreamSource2 : ByteStreamReader
{
    /// <summary>
    /// Input stream of raw data.
    /// </summary>
    public System.IO.Stream InputStream;
    /// <summary>
    /// Set to true when a read reaches the end of the stream; Initialize resets it to false.
    /// </summary>
    public bool EndReached;
    public StreamSource2(System.IO.Stream stream)
    {
        Initialize(this, stream);
    }
    /// <summary>
    /// Assigns the stream and clears EndReached before checking CanRead, so both fields are already
    /// set when an unreadable stream causes the wrapped exception.
    /// </summary>
    protected static void Initialize(StreamSource2 source, System.IO.Stream stream)
    {
        source.InputStream = stream;
        source.EndReached = false;
        if (!stream.CanRead)
        {
            throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843928241));
        }
    }
    public override int ReadNextByte()
    {
        // Stream.ReadByte signals end of stream with -1; here that value becomes EndReached plus a
        // thrown EndOfData, so a normal return is always 0 to 255.
        int value = InputStream.ReadByte();
        if (value == -1)
        {
            EndReached = true;
            throw ExceptionWrapper.Wrap(new EndOfData());
        }

        return value;
    }
    public override int ReadBytes(ByteBuffer5 buffer, int offset, int count)
    {
        // Bounds check against the buffer length: with length 10, offset 8 and count 4, 8 + 4 = 12
        // > 10 and the call is rejected.
        if (offset < 0 || count < 0 || offset + count > buffer.length)
        {
            throw ExceptionWrapper.Wrap(ErrorCode2.InvalidArgument);
        }

        int read = 0;
        byte[] data = buffer.data;
        try
        {
            read = InputStream.Read(data, offset, count);
        }
        catch (System.Exception exception)
        {
            // A failing Read is stored in ExceptionCapture.LastException and leaves read at 0, so
            // it is reported below as EndOfData rather than rethrown.
            ExceptionCapture.LastException = exception;
        }

        // Zero is treated as end of data. A request with count 0 passes the range check and also
        // ends up here.
        if (read == 0)
        {
            EndReached = true;
            throw ExceptionWrapper.Wrap(new EndOfData());
        }

        return read;
    }
    public virtual void Close()
    {
        InputStream.Close();
    }
    public override object SetField(string name, int id, object value, bool strict)
    {
        // Numeric ids pick the backing field. The value is cast straight to Stream for one id and
        // converted with ValueConverter2.ToBoolean for the other; unknown ids go to the base.
        if (id == 288167040)
        {
            InputStream = (System.IO.Stream)value;
            return value;
        }

        if (id == 1058556349)
        {
            EndReached = ValueConverter2.ToBoolean(value);
            return value;
        }

        return base.SetField(name, id, value, strict);
    }
    public override object GetField(string name, int id, bool checkAccess, bool throwIfMissing, bool ownOnly)
    {
        switch (id)
        {
            // The first two ids return field values. The other three return a PropertyAccessor
            // bound to this object and the same id, and calls on those accessors come back through
            // InvokeMethod.
            case 288167040:
                return InputStream;
            case 1058556349:
                return EndReached;
            case 243225909:
                return new PropertyAccessor(this, StringTable5.Lookup(-843928217), 243225909);
            case 1214453688:
                return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
            case 1763375486:
                return new PropertyAccessor(this, StringTable5.Lookup(-843928201), 1763375486);
        }

        return base.GetField(name, id, checkAccess, throwIfMissing, ownOnly);
    }
    public override object InvokeMethod(string name, int id, object[] arguments)
    {
        // This id runs Close and returns null; two other ids are forwarded to
        // ValueConverter2.CallMethod with the name and arguments.
        if (id == 1214453688)
        {
            Close();
            return null;
        }

        if (id == 1763375486 || id == 243225909)
        {
            return ValueConverter2.CallMethod(this, name, arguments);
        }

        return base.InvokeMethod(name, id, arguments);
    }
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-843928200));
        names.Add(StringTable5.Lookup(-844757816));
        base.ListProperties(names);
    }
}
/// <summary>
/// Decoder exception that also carries an integer offset, read back through GetOffset.
/// </summary>
internal sealed class OffsetToken : DecoderException
{
    private readonly int offset;
    public OffsetToken(string message, int offset) : base(message)
    {
        this.offset = offset;
    }
    internal int GetOffset()
    {
        return offset;
    }
}
internal sealed class ChildListBuilder : ElementsBase
{
    private readonly IGlyphResolver glyphResolver;
    internal ChildListBuilder(ContainerDefinition definition, IContainerOwner owner, IGlyphResolver resolver) : base(definition, owner)
    {
        glyphResolver = resolver;
    }
    protected override void CreateChildren()
    {
        // Children has one slot per definition entry, in the same order as the entries.
        Children = new ItemBase[Definition.GetEntries().Count];
        for (int i = 0; i < Definition.GetEntries().Count; i++)
        {
            int kind = Definition.GetEntries()[i].GetEntryKind();
            // An entry of kind 2 must be a NameProvider5 and an entry of kind 3 must be an
            // ElementNameProvider2. A type mismatch, or any other kind, throws
            // InvalidOperationException naming the definition.
            if (kind == 2)
            {
                NameProvider5 provider = Definition.GetEntries()[i] as NameProvider5;
                if (provider == null)
                {
                    throw new System.InvalidOperationException(string.Format(StringTable5.Lookup(-844789689), Definition.GetName()));
                }

                Children[i] = new NameProviderNode(provider, Definition, Owner, glyphResolver);
                continue;
            }

            if (kind == 3)
            {
                ElementNameProvider2 provider = Definition.GetEntries()[i] as ElementNameProvider2;
                if (provider == null)
                {
                    throw new System.InvalidOperationException(string.Format(StringTable5.Lookup(-844789689), Definition.GetName()));
                }

                Children[i] = new ElementNameNode(provider, Definition, Owner, glyphResolver);
                continue;
            }

            throw new System.InvalidOperationException(string.Format(StringTable5.Lookup(-844789653), Definition.GetName(), Definition.GetEntries()[i].GetEntryKind()));
        }
    }
}
/// <summary>
/// Renderer for two commands; it draws a line across the parsed group, and AllowsBreaks returns
/// true for it.
/// </summary>
internal sealed class LayoutSegment2 : BaseRenderer
{
    private readonly IGraphicsFactory graphicsFactory = AppContext2.GetCurrent().GetGraphicsFactory();
    public LayoutSegment2(FormulaParser parser) : base(parser)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool AllowsBreaks()
    {
        return true;
    }
    public override bool CanParse(string command)
    {
        if (StringTable5.Lookup(-843784746).Equals(command))
        {
            return true;
        }
        else
        {
            return StringTable5.Lookup(-843784730).Equals(command);
        }
    }
    public override System.Collections.Generic.List<CommandResult> BuildGlyphs(string text, FontSpec2 font, FormulaParser.PenPosition position, int index)
    {
        System.Text.StringBuilder buffer;
        string command;
        System.Collections.Generic.List<CommandResult> glyphs;
        float[] points;
        float lineY, right;
        ImageElement6 line;
        CommandResult[] parts;
        string rest = text.Substring(index);
        command = TextScanner.ReadCommandName(rest);
        // Only the two commands accepted by CanParse are handled; any other name throws
        // ArgumentException.
        if (!StringTable5.Lookup(-843784746).Equals(command))
        {
            if (!StringTable5.Lookup(-843784730).Equals(command))
            {
                throw new System.ArgumentException(StringTable5.Lookup(-843784715));
            }
        }

        // Index moves past the command name. For example, index 5 with a 4-character name becomes
        // 9.
        index += command.Length;

		float left = position.X;
		buffer = new System.Text.StringBuilder();
		buffer.Remove(0, buffer.Length);

		string remainder = text.Substring(index);
		// ReadGroup copies the group's content into buffer and returns how many characters it
		// consumed; that content is parsed into glyphs starting at the current pen position.
		int consumed = TextScanner.ReadGroup(remainder, buffer, false);
		glyphs = Parser.ParseSegments(buffer.ToString(), font, position, true);
		buffer.Remove(0, buffer.Length);

		right = TextUtils.MeasureExtent(glyphs, TextUtils.Direction2.Right);
		lineY = 0;

		// The first command places the line at position.Y minus the glyphs' line height minus 2.
		// The second places it one unit beyond the glyphs' downward extent, measured without
		// descent.
		if (StringTable5.Lookup(-843784746).Equals(command))
		{
			lineY = position.Y - TextUtils.GetLineHeight(glyphs, false) - 2;
		}
		else if (StringTable5.Lookup(-843784730).Equals(command))
		{
			lineY = TextUtils.MeasureExtent(glyphs, TextUtils.Direction2.DownWithOutDescent) + 1;
		}

		IGraphicsFactory factory = graphicsFactory;
		Color2 color = Parser.GetCurrentStyle();
		// The points are x1, y1, x2, y2 with equal y values, giving a horizontal line from the
		// starting pen X to the group's right extent.
		points = new float[4];
		points[0] = left;
		points[1] = lineY;
		points[2] = right;
		points[3] = lineY;
		line = factory.CreateGradient(color, points);
		System.Collections.Generic.List<CommandResult> target = glyphs;
		Color2 lineColor = line.GetColor();
		parts = new CommandResult[1];
		parts[0] = line;
		target.Add(ElementFactory7.CreateShape(lineColor, parts));
		// Continuing the example, with index 9 and 6 characters consumed, EndIndex becomes 9 + 6 -
		// 1 = 14.
		index += consumed - 1;

		EndIndex = index;
		// The pen is advanced to the right edge of the group so the next glyphs follow it.
		position.X = right;

		return glyphs;
    }
}
