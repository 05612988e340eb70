/// <summary>
/// Writes one dictionary object to a content writer, followed by the objects it references. The
/// header section and footer part are created lazily by their getters, while Write checks the
/// fields first, so absent optional parts are neither referenced nor written. The byte sequence
/// writer and conformance helper exist only when the context is enabled at construction, and Write
/// uses them only under that same check. After the trailer, the referenced objects follow in a
/// fixed order: header section, footer part, name table, node tree, then the two conformance
/// objects.
/// </summary>
internal sealed class ReportPart : IndexedItem6
{
    private FormattingState formattingState;

    private ThirdKind thirdKind;

    private RotationMode rotationMode;

    private readonly NameTable6 nameTable;

    private readonly NodeTree3 nodeTree;

    private ByteSequenceWriter byteSequenceWriter;

    private ConformanceHelper conformanceHelper;

    private ItemCollection9 itemCollection;

    internal ReportPart(GenerationContext generationContext)
        : base(generationContext)
    {
        nameTable = new NameTable6(generationContext);
        nodeTree = new NodeTree3(generationContext);
        if (context.IsEnabled())
        {
            byteSequenceWriter = new ByteSequenceWriter(context);
            conformanceHelper = new ConformanceHelper(context);
        }
    }

    public override void Write(ContentWriter3 writer)
    {
        writer.SetEncryptor(GetSourceRange());
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245840));
        writer.WriteNamedString(StringDecoder2.GetString(1580245857), nameTable.FormatIndex());
        writer.WriteNamedString(StringDecoder2.GetString(1580245768), nodeTree.GetRootName());
        if (!nodeTree.IsEmpty())
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580245784), StringDecoder2.GetString(1580245800));
        }
        if (rotationMode != 0 && GetLayoutMode() == RotationMode.FlateDecode)
        {
            GetHeaderSection().SetCustomStyle(true);
        }
        if (formattingState != null)
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580245813), formattingState.FormatIndex());
        }
        if (thirdKind != 0)
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580245980), EnumDisplayNames.GetThirdKindName(thirdKind));
        }
        if (rotationMode != 0)
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580245784), EnumDisplayNames.GetSecondKindName(rotationMode));
            // In this layout mode, writing also forces a custom style on the header section.
            // GetHeaderSection creates that section if it is missing; that is done above as well,
            // before the section's reference is written, so the reference and the section agree.
            if (GetLayoutMode() == RotationMode.FlateDecode)
            {
                GetHeaderSection().SetCustomStyle(true);
            }
        }
        if (HasFooterPart())
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580245998), GetFooterPart().FormatIndex());
        }
        if (context.IsEnabled())
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580246014), conformanceHelper.FormatIndex());
            writer.WriteNamedString(StringDecoder2.GetString(1580245902), StringDecoder2.GetString(1580706615));
            writer.WriteRaw(StringDecoder2.GetString(1580709942));
            writer.WriteDictionaryStart();
            writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245909));
            writer.WriteNamedStringValue(StringDecoder2.GetString(1580245921), StringDecoder2.GetString(1580245941), true);
            writer.WriteNamedString(StringDecoder2.GetString(1580290198), StringDecoder2.GetString(1580245597));
            writer.WriteNamedStringValue(StringDecoder2.GetString(1580245612), StringDecoder2.GetString(1580245519), true);
            writer.WriteNamedString(StringDecoder2.GetString(1580245506), byteSequenceWriter.FormatIndex());
            writer.WriteDictionaryEnd();
            writer.WriteRaw(StringDecoder2.GetString(1580709332));
        }
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
        if (formattingState != null)
        {
            formattingState.Write(writer);
        }
        if (HasFooterPart())
        {
            GetFooterPart().Write(writer);
        }
        nameTable.Write(writer);
        nodeTree.WriteTo(writer);
        if (context.IsEnabled())
        {
            byteSequenceWriter.Write(writer);
            conformanceHelper.Write(writer);
        }
    }

    internal NameTable6 GetMetadataPart()
    {
        return nameTable;
    }

    internal NodeTree3 GetSettingsPart()
    {
        return nodeTree;
    }

    internal ThirdKind GetPageSetup()
    {
        return thirdKind;
    }

    internal void SetPageSetup(ThirdKind value)
    {
        thirdKind = value;
    }

    internal ItemCollection9 GetFooterPart()
    {
        if (itemCollection == null)
        {
            itemCollection = new ItemCollection9(context);
        }
        return itemCollection;
    }

    private bool HasFooterPart()
    {
        return itemCollection != null;
    }

    internal FormattingState GetHeaderSection()
    {
        if (formattingState == null)
        {
            formattingState = new FormattingState(context);
        }
        return formattingState;
    }

    internal RotationMode GetLayoutMode()
    {
        return rotationMode;
    }

    internal void SetLayoutMode(RotationMode value)
    {
        rotationMode = value;
    }
}
