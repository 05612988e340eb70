using System;
using System.Collections.Generic;
using System.ComponentModel;

internal sealed class ColumnLayoutBase : IResources
{
    /// <summary>
    /// Width and height are divided by 1440 in WriteProperties, so a stored 12240 is written as
    /// 8.5.
    /// </summary>
    private ScoreValue pageWidth;
    private ScoreValue pageHeight;
    private CounterValue2 pageBox;

    /// <summary>
    /// Starts as NullValue until an orientation sprm or SetOrientation replaces it.
    /// </summary>
    private ColumnLayoutBase.WpageOrientationValue orientation = ColumnLayoutBase.WpageOrientationValue.NullValue;

    public ScoreValue GetPageWidth() => pageWidth;

    public void SetPageWidth(ScoreValue a) => pageWidth = a;

    public ScoreValue GetPageHeight() => pageHeight;

    public void SetPageHeight(ScoreValue a) => pageHeight = a;

    public ColumnLayoutBase.WpageOrientationValue GetOrientation() => orientation;

    public void SetOrientation(ColumnLayoutBase.WpageOrientationValue a) => orientation = a;

    public CounterValue2 GetPageBox() => pageBox;

    public void SetPageBox(CounterValue2 a) => pageBox = a;

    /// <summary>
    /// Returns true only for the three page sprms it consumes, so the caller can pass any other
    /// sprm on to other handling.
    /// </summary>
    internal bool ApplySprm(SprmEntry a)
    {
        bool flag = true;
        switch ((SprmOperation)a.GetSprm().ewso())
        {
            case SprmOperation.sprmSBOrientation:
                // The first operand byte is cast directly, so a byte outside 1–3 is stored as an
                // unnamed enum value.
                orientation = (ColumnLayoutBase.WpageOrientationValue)a.ToBytes()[0];
                break;
            case SprmOperation.sprmSXaPage:
                // Reads the first two operand bytes as an unsigned 16-bit number in machine byte
                // order, giving 0–65535.
                pageWidth = new ScoreValue(BitConverter.ToUInt16(a.ToBytes(), 0));
                break;
            case SprmOperation.sprmSYaPage:
                pageHeight = new ScoreValue(BitConverter.ToUInt16(a.ToBytes(), 0));
                break;
            default:
                flag = false;
                break;
        }
        return flag;
    }

    /// <summary>
    /// Returns four labelled entries in a fixed order; pageBox is only ever set through SetPageBox.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> faqList = new List<ItemDescriptor2>();
        faqList.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719115), (IIdentified2) this.pageWidth));
        faqList.Add(new ItemDescriptor2(StringDecoder2.GetString(1580719636), (IIdentified2) this.pageHeight));
        faqList.Add(ItemDescriptor2.CreateDescribed<ColumnLayoutBase.WpageOrientationValue>(StringDecoder2.GetString(1580671280), this.orientation));
        faqList.Add(new ItemDescriptor2(StringDecoder2.GetString(1580671431), (IIdentified2) this.pageBox));
        return faqList.ToArray();
    }

    /// <summary>
    /// This type exposes no linked entries, so the array is always empty.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() => new ItemDescriptor4[0];

    internal void WriteProperties(RtfContainer a, StyleCatalog2 b)
    {
        // Only width and height are written here; for example, a height of 15840 becomes 11.
        a.AddItem(new TextDefaults(StringDecoder2.GetString(1580671448), NumberText.FormatFloatUnit((float) this.pageWidth.GetValue() / 1440f)));
        a.AddItem(new TextDefaults(StringDecoder2.GetString(1580671467), NumberText.FormatFloatUnit((float) this.pageHeight.GetValue() / 1440f)));
    }

    /// <summary>
    /// NullValue marks an orientation that was never set.
    /// </summary>
    internal enum WpageOrientationValue
    {
        [Description("portrait")] Portrait = 1,
        [Description("landscape")] Landscape = 2,
        [Description("null value")] NullValue = 3,
    }
}
