/*
 * Represents a run's vertical alignment as baseline, superscript, subscript or a null value. It
 * exposes the alignment in two ways: as one described entry with no link entries, and as RTF items
 * written into a container.
 */
using System.ComponentModel;

internal sealed class VerticalAlignValue : IResources
{
    internal enum WverticalAlignRunType
    {
        [Description("baseline")]
        Baseline,
        [Description("superscript")]
        Superscript,
        [Description("subscript")]
        Subscript,
        [Description("null value")]
        NullValue
    }

    /// <summary>
    /// Defaults to NullValue, but the only constructor always overwrites it.
    /// </summary>
    private WverticalAlignRunType runType = WverticalAlignRunType.NullValue;

    internal VerticalAlignValue(WverticalAlignRunType type)
    {
        runType = type;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[1] { ItemDescriptor2.CreateDescribed<WverticalAlignRunType>(StringDecoder2.GetString(1580719538), runType) };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    internal void WriteVerticalAlign(RtfContainer container)
    {
        // Superscript and subscript each add two TextDefaults items whose second item is identical
        // in both cases; baseline and NullValue add nothing.
        switch (runType)
        {
            case WverticalAlignRunType.Superscript:
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671911), StringDecoder2.GetString(1580666362)));
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726158), StringDecoder2.GetString(1580666343)));
                break;
            case WverticalAlignRunType.Subscript:
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580671911), StringDecoder2.GetString(1580666349)));
                container.AddItem(new TextDefaults(StringDecoder2.GetString(1580726158), StringDecoder2.GetString(1580666343)));
                break;
        }
    }
}
