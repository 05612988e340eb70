/// <summary>
/// Collects report text in Builder, which is written through a ScriptWriter2 set up at
/// construction, and hands it out as a ByteBuffer from CreateResult. Some members are reachable by
/// hash through GetFlags, SetMember and Invoke. BuildReport works on its own: it turns a WordBox
/// into a separate accumulator, wrapping the box's escaped text in opening and closing markers
/// chosen from the box's payload.
/// </summary>
internal sealed class ReportService : TreeVisitor
{
    public TextAccumulator Builder;

    public ReportService() : base(Handle3.None)
    {
        InitializeReport(this);
    }

    /// <summary>
    /// Resets the base visitor state first, then creates Builder and the writer that targets it, so
    /// Output starts bound to this instance's fresh Builder.
    /// </summary>
    protected static void InitializeReport(ReportService instance)
    {
        TreeVisitor.Reset(instance);
        instance.Builder = new TextAccumulator();
        instance.Output = new ScriptWriter2(instance.Builder);
    }

    public static TextAccumulator BuildReport(WordBox box)
    {
        TextAccumulator schema = new TextAccumulator();

        object payload = box.BuildPayload();

        // Without a payload only the escaped, normalized text is written, with no prefix, markers
        // or terminator.
        if (payload != null)
        {
            // The prefix is a decoded opening, then the payload member formatted by
            // PixelMath.FormatRoundedTenths, then a decoded closing, all escaped as one value.
            string val = StringOps.Concat(
                StringOps.Concat(
                    StringDecoder2.GetString(1579379352),
                    PixelMath.FormatRoundedTenths(StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580717151), 1280549057, true))),
                StringDecoder2.GetString(1580708027));
            schema.Content.Append(TextEscaper.DescribeValue(val));

            // The flag member is read and unboxed again for each test; a value that is not a boxed
            // int throws InvalidCastException.
            if (FlagChecker.IsFirstGroup((int)StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579379361));
            }

            if (FlagChecker.IsSecondGroup((int)StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579379381));
            }

            if (FlagChecker.IsThirdGroup((int)StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382089));
            }

            if (StringOps.ToBoolean(StringOps.GetMember(payload, StringDecoder2.GetString(1579444147), 706732572, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382109));
            }

            if (StringOps.ToBoolean(StringOps.GetMember(payload, StringDecoder2.GetString(1579443807), 741163617, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382099));
            }

            string serialized = TextSanitizer.Normalize(box.GetText());
            schema.Content.Append(TextEscaper.DescribeValue(serialized));

            // Closing markers come in the reverse order of the opening ones, so each marker pair
            // nests around the text.
            if (StringOps.ToBoolean(StringOps.GetMember(payload, StringDecoder2.GetString(1579443807), 741163617, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382113));
            }

            if (StringOps.ToBoolean(StringOps.GetMember(payload, StringDecoder2.GetString(1579444147), 706732572, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382134));
            }

            if (FlagChecker.IsThirdGroup((int)StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382023));
            }

            if (FlagChecker.IsSecondGroup((int)StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382042));
            }

            if (FlagChecker.IsFirstGroup((int)StringOps.GetDynamicMember(payload, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                schema.Content.Append(StringDecoder2.GetString(1579382057));
            }

            // The terminator follows all closing markers and is written only in the payload
            // branch.
            schema.Content.Append(StringDecoder2.GetString(1579382076));
        }
        else
        {
            string serialized = TextSanitizer.Normalize(box.GetText());
            schema.Content.Append(TextEscaper.DescribeValue(serialized));
        }

        return schema;
    }

    public ByteBuffer CreateResult()
    {
        ChunkBuffer buffer = new ChunkBuffer();
        // Copies Builder's whole content as one string into a new ChunkBuffer on each call, so the
        // buffer reflects the text written so far.
        buffer.Write(this.Builder.Content.ToString(), null);
        return buffer.ToBuffer();
    }

    public void Prepare()
    {
    }

    /// <inheritdoc />
    public override object GetFlags(string propertyName, int propertyHash, bool isIndel, bool finalify, bool indexer)
    {
        // Hash 5991895 returns Builder itself rather than a binding, so callers get the live
        // accumulator; the other two hashes bind Prepare and CreateResult.
        switch (propertyHash)
        {
            case 1214453688: return new TargetMethodBinding(this, StringDecoder2.GetString(1580917258), 1214453688);
            case 1238895540: return new TargetMethodBinding(this, StringDecoder2.GetString(1579440307), 1238895540);
            case 5991895: return Builder;
        }

        return base.GetFlags(propertyName, propertyHash, isIndel, finalify, indexer);
    }

    /// <inheritdoc />
    public override object SetMember(string propertyName, int propertyHash, object value, bool setter)
    {
        // The cast throws if the value is not a TextAccumulator, and Builder is then left
        // unchanged.
        if (propertyHash == 5991895) { Builder = (TextAccumulator)value; return value; }

        return base.SetMember(propertyName, propertyHash, value, setter);
    }

    /// <inheritdoc />
    public override object Invoke(string propertyName, int propertyHash, object[] parameters)
    {
        switch (propertyHash)
        {
            // Prepare has an empty body, so this hash only returns null.
            case 1214453688: this.Prepare(); return null;
            case 1238895540: return CreateResult();
        }

        return base.Invoke(propertyName, propertyHash, parameters);
    }

    public override void SetHandler(DynamicArray<string> stream)
    {
        // The decoded entry is added before the base class runs, so it precedes anything the base
        // adds to the stream.
        stream.Add(StringDecoder2.GetString(1580712225));

        base.SetHandler(stream);
    }
}
