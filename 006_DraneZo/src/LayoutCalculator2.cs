/*
 * A report element that reads paging and sizing settings from its Attributes when constructed,
 * derives span values from a ColorTable, and later spreads leftover space into its container. The
 * constructor sets defaults and then calls LoadSettings, which clamps the counts, picks how spans
 * are computed, runs ComputeSpans on Metrics and decides whether the layout is fixed. Arrange and
 * GetAvailableExtent both read container, so it must be assigned before either is called.
 */
using System;

internal sealed class LayoutCalculator2 : ReportElement
{
    public bool isFixed;
    public bool useConfigSizes;
    public TextRangeProperty container;
    public int baseOffset;
    public int slotCount;
    public int leadingSpan;
    public int padding;
    public int spacing;
    public int layoutMode;
    public int trailingSpace;
    public int totalWidth;
    public bool isEnabled;
    public int auxSpan;
    public int halfGap;
    public int startIndex;
    public string title;
    public int primarySize;
    public int scrollPosition;
    public int pageSize;

    public LayoutCalculator2(ReportElement parent, StringTable10 table, string name)
        : base(parent, table, name)
    {
        scrollPosition = 0;
        baseOffset = 0;
        isFixed = false;
        useConfigSizes = true;
        startIndex = -1;
        auxSpan = 0;
        leadingSpan = 0;
        totalWidth = 0;
        halfGap = 0;
        isEnabled = false;
        primarySize = 0;
        // LoadSettings runs after the defaults so it can override them; a startIndex left at -1
        // becomes 0 there.
        LoadSettings();
    }

    public int GetStartIndex() { return startIndex; }

    /// <summary>
    /// Example: a span length of 100, primarySize 20 and halfGap 6 give 114.
    /// </summary>
    public int GetAvailableExtent() { return container.GetSpanLength() + primarySize - halfGap; }

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580663370);
    }

    public int GetPageSize() { return pageSize; }

    public int GetSlotCount() { return slotCount; }

    public void SetPadding(int value)
    {
        padding = value;
    }

    public override void SetPainter(LayoutNode6 painter)
    {
        Painter = painter;
    }

    public void SetTrailingSpace(int value)
    {
        trailingSpace = value;
    }

    private void ComputeSpans(ColorTable table)
    {
        // In this branch the spans change only when the first size attribute is present; otherwise
        // they keep the constructor's zeros.
        if (useConfigSizes)
        {
            if (Attributes.ContainsKey(StringDecoder2.GetString(1580580689)))
            {
                int size = UnitParser.ParseLength(StringDecoder2.GetString(1580580689), Attributes[StringDecoder2.GetString(1580580689)] as string);
                int otherSize = UnitParser.ParseLength(StringDecoder2.GetString(1580580636), Attributes[StringDecoder2.GetString(1580580636)] as string);
                // The larger of the two parsed lengths wins.
                if (otherSize > size)
                    size = otherSize;
                // The size is split so that odd values lose nothing: with size 7, leadingSpan gets
                // 3 and totalWidth adds the remaining 4, in each case plus the table's entries.
                leadingSpan = size / 2 + table.ReadEntryAt3(false) + table.ReadPackedAt3(false);
                totalWidth = leadingSpan + size - size / 2 + table.ReadEntryAt1(false) + table.ReadPackedAt1(false);
                primarySize = UnitParser.ParseLength(StringDecoder2.GetString(1580580814), Attributes[StringDecoder2.GetString(1580580814)] as string);
                int secondarySize = UnitParser.ParseLength(StringDecoder2.GetString(1580580858), Attributes[StringDecoder2.GetString(1580580858)] as string);
                if (secondarySize > primarySize)
                    primarySize = secondarySize;
                // auxSpan is half of the larger primary length plus the table's index-0 values.
                auxSpan = primarySize / 2 + table.ReadEntryAt0(false) + table.ReadPackedAt0(false);
            }
        }
        else
        {
            int entry3 = table.ReadEntryAt3(false);
            int entry1 = table.ReadEntryAt1(false);
            int entry0 = table.ReadEntryAt0(false);
            int entry2 = table.ReadEntryAt2(false);
            leadingSpan = entry3 / 2 + table.ReadPackedAt3(false);
            totalWidth = leadingSpan + entry1 / 2 + table.ReadPackedAt1(false);
            auxSpan = entry0 / 2 + table.ReadPackedAt0(false);
            // halfGap is set only in this branch; for example, entry0 of 10 and entry2 of 7 give 5
            // + 3 = 8.
            halfGap = entry0 / 2 + entry2 / 2;
        }
    }

    public void LoadSettings()
    {
        if (Attributes.Contains(StringDecoder2.GetString(1580719793)))
            startIndex = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580719793)]);
        // Negative values, including the -1 default, are clamped to 0, and pageSize and slotCount
        // below are forced to at least 1.
        if (startIndex < 0)
            startIndex = 0;
        if (Attributes.Contains(StringDecoder2.GetString(1580663430)))
            pageSize = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580663430)]);
        if (pageSize < 1)
            pageSize = 1;
        if (Attributes.Contains(StringDecoder2.GetString(1580663461)))
            slotCount = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580663461)]);
        if (slotCount < 1)
            slotCount = 1;
        // The value is read with "as string", so a non-string value leaves title null.
        title = Attributes[StringDecoder2.GetString(1580718051)] as string;
        if (Attributes.Contains(StringDecoder2.GetString(1580725400)))
            useConfigSizes = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580725400)]) == 102;
        // This must run after useConfigSizes is settled, because ComputeSpans branches on it.
        ComputeSpans(Metrics);
        // isFixed depends on layoutMode as it stands here, before the attribute below can replace
        // it.
        if (layoutMode == 8)
        {
            isFixed = true;
            if (Attributes.Contains(StringDecoder2.GetString(1580658370)))
                layoutMode = Convert.ToInt32(Attributes[StringDecoder2.GetString(1580658370)]);
        }
        else
            isFixed = false;
    }

    public void Arrange(int available)
    {
        // A fixed layout hands the whole difference, even a negative one, to the container and
        // stops there.
        int extra = available - GetAvailableExtent();
        if (isFixed)
        {
            container.AddExtent(extra);
            return;
        }
        // A flexible layout only grows. Mode 2 puts the extra into packed slot 0 and the offset,
        // mode 10 puts it into packed slot 2, and mode 16 splits it: with extra 7, the offset and
        // slot 0 get 3 and slot 2 gets 4. Other modes ignore it.
        if (extra > 0)
        {
            ColorTable table = container.GetInner();
            switch (layoutMode)
            {
                case 2:
                    table.WritePackedHigh(0, table.ReadPackedAt0(false) + extra);
                    container.AddOffset(extra);
                    break;
                case 10:
                    table.WritePackedHigh(2, table.ReadPackedAt2(false) + extra);
                    break;
                case 16:
                    container.AddOffset(extra / 2);
                    table.WritePackedHigh(0, table.ReadPackedAt0(false) + extra / 2);
                    table.WritePackedHigh(2, table.ReadPackedAt2(false) + extra - extra / 2);
                    break;
            }
        }
    }

    public override void EmitEnd()
    {
        // The element passes itself to LoadBindings when its output ends.
        LoadBindings(this);
    }
}
