/*
 * Groups a type, a subtype and a list of channel components for one block. The constructor pushes
 * the type and two flags into each GridLayout2 component. The Build methods start from avrh,
 * replace it with a threshold from the first component's label info when there is one, then fold
 * in the alignment of each qualifying component with avrs. The two width methods fold minimum
 * sizes into a starting value of 9 with HigherPriority. Most queries read component 0, so they
 * need a non-empty list.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class TagGroup
{
    private int type;
    private int subType;
    private IntVector3 imageWidth;
    private IntVector3 imageHeight;
    private int hSubSampling;
    /// <summary>
    /// The constructor replaces this initial list with the caller's list. The group then shares
    /// that list, so changes made through GetItems or by the caller are seen by both.
    /// </summary>
    private List<ChannelBase2> components = new List<ChannelBase2>();
    public  TagGroup(int type,
            int subType,
            List<ChannelBase2> list,
            bool lsDifferenceEncoded,
            bool nlseQeFlag)
    {
        this.type = type;
        this.subType = subType;
        this.components = list;
        foreach (ChannelBase2 info in list)
        {
            if (info is GridLayout2)
            {
                GridLayout2 huffmanInfo = (GridLayout2)info;
                huffmanInfo.SetDepth(type);
                huffmanInfo.SetCollapseVertical(lsDifferenceEncoded);
                huffmanInfo.SetCollapseHorizontal(nlseQeFlag);
            }
        }
    }


    /// <summary>
    /// CheckMarker compares against these copies of the two slot constants.
    /// </summary>
    public static int LeftMarker =
            ChannelBase2.SlotFirst;


    public static int RightMarker =
            ChannelBase2.SlotSecond;
    public int GetPriority() { return type; }

    public int GetKind() { return subType; }

    /// <summary>
    /// With no components, the List indexer throws ArgumentOutOfRangeException. Every Build method
    /// reaches this call.
    /// </summary>
    public ProfileComponent GetLeadingRecord()
    { return this.GetItem(0).GetLabelInfo(); }

    public IntVector3 GetHead() { return imageWidth; }

    public void SetHead(IntVector3 head) { imageWidth = head; }

    public void SetFlags(int flags) { hSubSampling = flags; }

    public int GetFlags() { return hSubSampling; }

    public IntVector3 GetTail() { return imageHeight; }

    public void SetTail(IntVector3 tail) { imageHeight = tail; }

    public List<ChannelBase2> GetItems() { return components; }

    public ChannelBase2 GetItem(int index)
    {
        return components[index];
    }

    /// <summary>
    /// Returns null for an index at or past the end, but a negative index still throws.
    /// </summary>
    public ChannelBase2 TryGetItem(int index)
    {
        if (index >= components.Count)
        {
            return null;
        }
        return components[index];
    }

    /// <summary>
    /// Tests the matching slot flag on component 0. Any other marker value throws, with the value
    /// as the message.
    /// </summary>
    public bool CheckMarker(int marker)
    {
        if (marker == LeftMarker)
        {
            return (this.GetItem(0).HasFlag(ChannelBase2.SlotFirst));
        }
        else if (marker == RightMarker)
        {
            return (this.GetItem(0).HasFlag(ChannelBase2.SlotSecond));
        }
        throw new ArgumentException("" + marker);
    }

    /// <summary>
    /// Only root components contribute, each adding its horizontal alignment.
    /// </summary>
    public AlignmentKind BuildLeadingTags()
    {
        AlignmentKind width = AlignmentKind.avrh;
        ProfileComponent e = this.GetLeadingRecord();
        if (e != null)
        {
            width = AlignmentKind.avrm(e.TertiaryThreshold());
        }
        foreach (ChannelBase2 info in components)
        {
            if (info.IsRoot())
            {
                width =
                        width.avrs(
                                info.__n083e0aee11fabb0e00ff2b6f().GetHorizontalAlignment());
            }
        }
        return width;
    }

    /// <summary>
    /// Contributing components must be attached, on track 0, and pass __neef7334bf0c187c427bbb1eb.
    /// Each adds its vertical alignment.
    /// </summary>
    public AlignmentKind BuildTrailingTags()
    {
        AlignmentKind height = AlignmentKind.avrh;
        ProfileComponent e = this.GetLeadingRecord();
        if (e != null)
        {
            height = AlignmentKind.avrm(e.SecondaryThreshold());
        }
        foreach (ChannelBase2 info in components)
        {
            if (!info.IsDetached()
                    && info.GetTrackIndex() == 0
                    && info.__neef7334bf0c187c427bbb1eb())
            {
                height =
                        height.avrs(
                                info.__n083e0aee11fabb0e00ff2b6f().GetVerticalAlignment());
            }
        }
        return height;
    }

    /// <summary>
    /// Uses only the first component's primary threshold and ignores the others.
    /// </summary>
    public AlignmentKind BuildFallbackTags()
    {
        ProfileComponent e = this.GetLeadingRecord();
        AlignmentKind v = AlignmentKind.avrh;
        if (e != null)
        {
            v = AlignmentKind.avrm(e.PrimaryThreshold());
        }
        return v;
    }

    /// <summary>
    /// Despite the name, this keeps the HigherPriority winner among 9 and each root component's
    /// minimum width. It does not add the widths.
    /// </summary>
    public int SumLeadingWidths()
    {
        int value = 9;
        foreach (ChannelBase2 info in components)
        {
            if (!info.IsRoot())
            {
                continue;
            }
            value =
                    PriorityResolver.HigherPriority(
                            value,
                            info.__n083e0aee11fabb0e00ff2b6f().GetMinWidth());
        }
        return value;
    }

    /// <summary>
    /// Uses the same component filter as BuildTrailingTags and folds minimum heights into 9 with
    /// HigherPriority.
    /// </summary>
    public int SumTrailingWidths()
    {
        int value = 9;
        foreach (ChannelBase2 info in components)
        {
            if (info.IsDetached())
            {
                continue;
            }
            if (info.GetTrackIndex() == 0
                    && info.__neef7334bf0c187c427bbb1eb())
            {
                value =
                        PriorityResolver.HigherPriority(
                                value,
                                info.__n083e0aee11fabb0e00ff2b6f().GetMinHeight());
            }
        }
        return value;
    }

    /// <summary>
    /// Subtype 0 prints " Baseline", 1 prints " Extended" and anything else prints " Other". Width,
    /// height and component count follow, each preceded by the same decoded separator.
    /// </summary>
    public override string ToString()
    {
        StringBuilder jsb =
                new StringBuilder("CounterstreamInfo[");
        jsb.Append(type);
        if (this.GetKind() == 0)
        {
            jsb.Append(" Baseline");
        }
        else if (this.GetKind() == 1)
        {
            jsb.Append(" Extended");
        }
        else
        {
            jsb.Append(" Other");
        }
        jsb.Append(StringDecoder2.GetString(1580704150)).Append(imageWidth);
        jsb.Append(StringDecoder2.GetString(1580704150)).Append(imageHeight);
        jsb.Append(StringDecoder2.GetString(1580704150)).Append(
                components.Count).Append(" ");
        jsb.Append('}');
        return jsb.ToString();
    }
}
