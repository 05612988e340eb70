/*
 * Groups label groups into a cluster whose bounds widen as each group is merged, and exposes its
 * fields and three methods through dispatch overrides keyed by numeric id. A cluster is built
 * either from a starting group and chart through the constructor, or standalone through Create,
 * which reads its height and font name from a source object. Merge widens the bounds and appends
 * the group to Items. Until a flagged word is found, it also scans the group's words to set
 * HasLabelledItem and HasOverflow. The getter, setter and Invoke overrides share the same ids, and
 * any id they do not recognise falls through to the base class.
 */
using System;

internal sealed class Cluster : IntervalNode
{
    /// <summary>
    /// Multiplier applied to the starting height to give the default Width2 in Initialize: 11 × 1.2
    /// = 13.2.
    /// </summary>
    public static double ScaleFactor;
    public static double DefaultHeight;
    /// <summary>
    /// Width that Create gives standalone clusters, replacing the width derived from the height
    /// during construction.
    /// </summary>
    public static double DefaultWidth;
    public double Baseline;
    public double Floor;
    public double Spacing;
    public double Height2;
    public string FontName;
    public double Width2;
    /// <summary>
    /// True for clusters made by Create; the constructor path sets it to false.
    /// </summary>
    public bool IsStandalone;
    public double MinGap;
    public double MaxGap;
    public ProviderRegistry3 Provider;
    /// <summary>
    /// Holds the merged LabelGroup objects in merge order; GetFirstItem and GetLastItem cast its
    /// two ends to LabelGroup.
    /// </summary>
    public DynamicArray<object> Items;
    /// <summary>
    /// HasLabelledItem and HasOverflow are set by Merge from the first flagged word it finds; once
    /// HasLabelledItem is true, later merges skip the word scan.
    /// </summary>
    public bool HasLabelledItem;
    public bool HasOverflow;
    public bool IsProcessed;
    /// <summary>
    /// Link to another cluster; it is set to null on construction and otherwise read and written
    /// through the dispatch overrides below.
    /// </summary>
    public Cluster Next;

    static Cluster()
    {
        ScaleFactor = 1.2;
        DefaultHeight = 11d;
        DefaultWidth = 12d;
    }

    /// <summary>
    /// Passes a default handle to the base, and all field setup happens in Initialize.
    /// </summary>
    public Cluster(LabelGroup group, ChartNode chart) : base(default(Handle3))
    {
        Initialize(this, group, chart);
    }

    /// <summary>
    /// Base node setup runs first; every field is then reset to its starting value, and the group's
    /// bounds are adopted if a group is given.
    /// </summary>
    protected static void Initialize(Cluster cluster, LabelGroup group, ChartNode chart)
    {
        IntervalNode.InitializeNode(cluster);
        cluster.Baseline = 0d;
        cluster.Floor = 0d;
        cluster.Spacing = 0d;
        cluster.MinGap = 0d;
        cluster.MaxGap = 0d;
        cluster.HasLabelledItem = false;
        cluster.HasOverflow = false;
        // Items must exist before the Merge below, which appends to it.
        cluster.Items = new DynamicArray<object>();
        cluster.Provider = ProviderRegistry3.SecondProvider;
        cluster.IsProcessed = false;
        cluster.Height2 = 11d;
        cluster.FontName = StringDecoder2.DecodeString(1580728209);
        // Derived from the height just set, so a new cluster starts at 11 × 1.2 = 13.2.
        cluster.Width2 = cluster.Height2 * ScaleFactor;
        cluster.Next = null;
        if (group != null)
        {
            // The group's bounds are copied first, so the Merge below takes min and max against
            // equal values and leaves them unchanged; it then only records the group and its word
            // flags.
            cluster.dmor = group.dmor;
            cluster.XMin = group.XMin;
            cluster.dmos = group.dmos;
            cluster.dmot = group.dmot;
            cluster.Merge(group);
        }
        // Set after the merge; Create later changes it to true.
        cluster.IsStandalone = false;
        // A null chart skips the assignment and leaves that reference untouched.
        if (chart != null)
        {
            cluster.eccr = chart;
        }
    }

    public static Cluster Create(ChartNode chart, object source)
    {
        // Starts from a cluster with no group and no chart, then overwrites its height, font name
        // and width with values read from source.
        Cluster cluster = new Cluster(null, null);
        cluster.Height2 = StringOps.ahgh(source, StringDecoder2.DecodeString(1580717151), 1280549057, true);
        cluster.FontName = StringOps.ahhb(StringOps.ahgg(source, StringDecoder2.DecodeString(1580593294), 1266519994, true));
        // The width is the fixed default of 12 rather than Height2 × ScaleFactor, so it does not
        // follow the height read above.
        cluster.Width2 = DefaultWidth;
        cluster.eccr = chart;
        cluster.IsStandalone = true;
        return cluster;
    }

    /// <summary>
    /// Returns the earliest merged group, or null when Items is empty.
    /// </summary>
    public LabelGroup GetFirstItem()
    {
        if (Items.Count > 0)
        {
            return (LabelGroup)Items[0];
        }
        return null;
    }

    /// <summary>
    /// Combines the group's bounds with the cluster's: dmor and dmot take the smaller value, while
    /// dmos and XMin take the larger. For example, a cluster dmor of 5 and a group dmor of 3 give
    /// 3.
    /// </summary>
    public void Merge(LabelGroup group)
    {
        dmor = Math.Min(dmor, group.dmor);
        dmot = Math.Min(dmot, group.dmot);
        dmos = Math.Max(dmos, group.dmos);
        XMin = Math.Max(XMin, group.XMin);
        Items.Add(group);
        // The scan runs only while no flagged word has been seen; the group has already been added
        // to Items either way.
        if (!HasLabelledItem)
        {
            DynamicArray<object> words = group.esux;
            for (int index = 0; index < words.Count; index++)
            {
                WordBox word = (WordBox)words[index];
                // Stops at the first word with glsy set. HasLabelledItem becomes true, and
                // HasOverflow is also set only when that word contains a letter. Words after it
                // are not examined.
                if (word.glsy)
                {
                    HasLabelledItem = true;
                    if (!word.ContainsLetter)
                    {
                        break;
                    }
                    HasOverflow = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Returns the most recently merged group, or null when Items is empty.
    /// </summary>
    public LabelGroup GetLastItem()
    {
        if (Items.Count > 0)
        {
            return (LabelGroup)Items[Items.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Writes a numeric value to the field that matches id and returns that same value; unknown ids
    /// go to the base class. The ids are the same ones the getters below use.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 1638560072:
                MaxGap = value;
                return value;
            case 968150003:
                MinGap = value;
                return value;
            case 511309594:
                Width2 = value;
                return value;
            case 1483441137:
                Height2 = value;
                return value;
            case 1924114352:
                Spacing = value;
                return value;
            case 1433293753:
                Floor = value;
                return value;
            case 886460482:
                Baseline = value;
                return value;
            default:
                return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// Object-valued counterpart of the numeric setter, covering the flags, Items, Provider, Next,
    /// FontName and the doubles. Values are converted with StringOps helpers, while Next and
    /// Provider are cast directly, so a non-null value of another type throws InvalidCastException.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 109200407:
                Next = (Cluster)value;
                return value;
            case 849411532:
                IsProcessed = StringOps.ahhg(value);
                return value;
            case 259006278:
                HasOverflow = StringOps.ahhg(value);
                return value;
            case 1876052816:
                HasLabelledItem = StringOps.ahhg(value);
                return value;
            case 801263090:
                // Items is replaced by the array resolved from the incoming dynamic object, not
                // filled element by element.
                Items = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 345866559:
                Provider = (ProviderRegistry3)value;
                return value;
            case 1638560072:
                MaxGap = (double)StringOps.ahgo(value);
                return value;
            case 968150003:
                MinGap = (double)StringOps.ahgo(value);
                return value;
            case 1504773667:
                IsStandalone = StringOps.ahhg(value);
                return value;
            case 511309594:
                Width2 = (double)StringOps.ahgo(value);
                return value;
            case 1427592571:
                FontName = StringOps.ahhb(value);
                return value;
            case 1483441137:
                Height2 = (double)StringOps.ahgo(value);
                return value;
            case 1924114352:
                Spacing = (double)StringOps.ahgo(value);
                return value;
            case 1433293753:
                Floor = (double)StringOps.ahgo(value);
                return value;
            case 886460482:
                Baseline = (double)StringOps.ahgo(value);
                return value;
            default:
                return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
        }
    }

    /// <summary>
    /// Reads a member by id. Ids 141139825 and 1951581143 call the item getters directly. Three
    /// other ids return a TargetMethodBinding carrying the same id that Invoke maps to
    /// GetFirstItem, GetLastItem or Merge.
    /// </summary>
    public override object GetFlags(string name, int id, bool flag1, bool flag2, bool flag3)
    {
        switch (id)
        {
            case 109200407:
                return Next;
            case 141139825:
                return GetFirstItem();
            case 249146056:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579446585), 249146056);
            case 259006278:
                return HasOverflow;
            case 345866559:
                return Provider;
            case 849411532:
                return IsProcessed;
            case 801263090:
                return Items;
            case 968150003:
                return MinGap;
            case 511309594:
                return Width2;
            case 886460482:
                return Baseline;
            case 2029105248:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579446534), 2029105248);
            case 2081071746:
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579446575), 2081071746);
            case 1876052816:
                return HasLabelledItem;
            case 1638560072:
                return MaxGap;
            case 1504773667:
                return IsStandalone;
            case 1951581143:
                return GetLastItem();
            case 1427592571:
                return FontName;
            case 1483441137:
                return Height2;
            case 1924114352:
                return Spacing;
            case 1433293753:
                return Floor;
            default:
                return base.GetFlags(name, id, flag1, flag2, flag3);
        }
    }

    /// <summary>
    /// Numeric-only getter that covers the seven double fields; every other id is passed to the
    /// base class.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool flag1, bool flag2)
    {
        switch (id)
        {
            case 968150003:
                return MinGap;
            case 511309594:
                return Width2;
            case 886460482:
                return Baseline;
            case 1638560072:
                return MaxGap;
            case 1483441137:
                return Height2;
            case 1924114352:
                return Spacing;
            case 1433293753:
                return Floor;
            default:
                return base.GetNumberWithFlags(name, id, flag1, flag2);
        }
    }

    /// <summary>
    /// Runs a method by id. Merge expects its LabelGroup in args[0] and makes this call return
    /// null.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 249146056:
                return GetFirstItem();
            case 2029105248:
                return GetLastItem();
            case 2081071746:
                Merge((LabelGroup)args[0]);
                return null;
            default:
                return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Adds seventeen member names to the list before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.DecodeString(1579446721));
        names.Add(StringDecoder2.DecodeString(1579446761));
        names.Add(StringDecoder2.DecodeString(1579444649));
        names.Add(StringDecoder2.DecodeString(1579444665));
        names.Add(StringDecoder2.DecodeString(1579446660));
        names.Add(StringDecoder2.DecodeString(1581168262));
        names.Add(StringDecoder2.DecodeString(1579446676));
        names.Add(StringDecoder2.DecodeString(1579446694));
        names.Add(StringDecoder2.DecodeString(1579424177));
        names.Add(StringDecoder2.DecodeString(1579446705));
        names.Add(StringDecoder2.DecodeString(1579446363));
        names.Add(StringDecoder2.DecodeString(1579446372));
        names.Add(StringDecoder2.DecodeString(1579446384));
        names.Add(StringDecoder2.DecodeString(1579446302));
        names.Add(StringDecoder2.DecodeString(1579446308));
        names.Add(StringDecoder2.DecodeString(1579446322));
        names.Add(StringDecoder2.DecodeString(1579446495));
        base.SetHandler(names);
    }
}
