/// <summary>
/// Keeps lookup tables that widget records point into by position: items, nodes, pins, links and
/// widgets. It also keeps layers that Finish adjusts, and exposes every field through integer-keyed
/// dynamic access. AddItem, FindNodeIndex, FindPinIndex and FindLinkIndex each return the position
/// of a matching entry, or append a new entry and return its position. GetWidgetIndex turns its
/// arguments into those positions, then finds or appends a widget record that holds them. A given
/// integer key names the same field in GetFlags, SetMember, GetNumberWithFlags and
/// GetDoubleWithFlag, and every method binding from GetFlags has a matching case in Invoke.
/// </summary>
internal sealed class ComponentState : DynamicMemberBase
{
    public NodeIndex Index;
    public int Id;
    public DynamicArray<object> Entries;
    public int Order;
    public SettingsStore3 Store;
    public string Title;
    public string Label;
    public DynamicArray<object> Items;
    /// <summary>
    /// Starts empty because FindLinkIndex numbers links from 1, which leaves 0 in a widget record
    /// to mean that there is no link.
    /// </summary>
    public DynamicArray<object> Links;
    public DynamicArray<object> Nodes;
    public DynamicArray<object> Widgets;
    /// <summary>
    /// Starts with two default options, so the first new pin that FindPinIndex appends gets index
    /// 2.
    /// </summary>
    public DynamicArray<object> Pins;
    public DynamicArray<object> Layers;
    /// <summary>
    /// Set to true by Finish and can also be set through SetMember.
    /// </summary>
    public bool Finished;

    public ComponentState()
    {
        Initialize(this);
    }

    /// <summary>
    /// Puts every field in its starting state. The seeded entries matter because GetWidgetIndex
    /// maps a missing item or pin to index 0, which is the default item or the first default pin
    /// added here.
    /// </summary>
    protected static void Initialize(ComponentState a2)
    {
        a2.Finished = false;
        a2.Layers = new DynamicArray<object>();
        a2.Entries = new DynamicArray<object>();
        a2.Items = new DynamicArray<object>();
        a2.Order = 0;
        a2.Title = null;
        a2.Label = null;
        a2.Items.Add(ChartNode.CreateItem());
        a2.Nodes = new DynamicArray<object>();
        a2.Nodes.Add(ChartNode.CreateNode());
        a2.Pins = new DynamicArray<object>();
        a2.Pins.Add(new ColorMatchOption(StringDecoder2.GetString(1579423394), default(OptionalValue<int>)));
        a2.Pins.Add(new ColorMatchOption(StringDecoder2.GetString(1579444157), default(OptionalValue<int>)));
        a2.Widgets = new DynamicArray<object>();
        a2.Widgets.Add(ChartNode.CreateSchema());
        a2.Index = new NodeIndex();
        a2.Index.SeedDefaults();
        a2.Links = new DynamicArray<object>();
        a2.Store = new SettingsStore3();
        a2.Id = 0;
    }

    public bool GetFinished()
    {
        return this.Finished;
    }

    /// <summary>
    /// For each layer, moves every stop of every group one level deeper, puts a new group-head node
    /// in front of each group's stops, and puts an arc that spans the layer in front of its shapes.
    /// Layers must hold GridLayout3, groups RouteGroup and stops ChartNode. Any other type makes a
    /// cast throw partway through, and Finished then stays false.
    /// </summary>
    public void Finish()
    {
        DynamicArray<object> layers = this.Layers;
        for (int layerIndex = 0; layerIndex < layers.Count; layerIndex++)
        {
            GridLayout3 layer = (GridLayout3)layers[layerIndex];
            DynamicArray<object> groups = layer.Groups;
            for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
            {
                RouteGroup group = (RouteGroup)groups[groupIndex];
                DynamicArray<object> stops = group.GetStops();
                for (int stopIndex = 0; stopIndex < stops.Count; stopIndex++)
                {
                    ChartNode stop = (ChartNode)stops[stopIndex];
                    stop.Level = stop.Level + 1;
                }

                // The head is inserted after the level loop, so it is not raised. For example,
                // stops at levels 0 and 1 become 1 and 2, with the new head in front of them.
                ChartNode head = new ChartNode();
                head.IsGroupHead = true;
                group.InsertStopAt(0, head);
            }

            ArcSegment arc = new ArcSegment(layer.Left, 20d, layer.Width, layer.Height);
            // Position 0 puts the arc ahead of every shape already in the list.
            layer.Shapes.Insert(0, arc);
        }

        this.Finished = true;
    }

    public DynamicArray<object> GetItems()
    {
        return this.Items;
    }

    public DynamicArray<object> GetLayers()
    {
        return this.Layers;
    }

    public DynamicArray<object> GetNodes()
    {
        return this.Nodes;
    }

    public DynamicArray<object> GetWidgets()
    {
        return this.Widgets;
    }

    public DynamicArray<object> GetLinks()
    {
        return this.Links;
    }

    public DynamicArray<object> GetPins()
    {
        return this.Pins;
    }

    /// <summary>
    /// Returns the position of a stored item that FlagChecker.IsSameRecord judges equal to a4. If
    /// there is none, it stores a new record and returns that record's index. The stored record is
    /// a new DynamicObjectMap built from six members of a4, not a4 itself, so later searches
    /// compare against that copy.
    /// </summary>
    public int AddItem(object? a4)
    {
        // num is the position returned and num2 is the read cursor. They move in step, so a match
        // at the third entry returns 2.
        int num = 0;
        int num2 = 0;
        DynamicArray<object> items = this.Items;
        while (num2 < items.Count)
        {
            object? left = items[num2];
            num2++;
            if (FlagChecker.IsSameRecord(left, a4))
            {
                return num;
            }

            num++;
        }

        object? record = null;
        // Reads six members by name and key. The int cast drops any fraction from the number, and
        // the option member must be a ColorMatchOption or null, or the cast throws.
        double num4 = StringOps.GetNumber(a4, StringDecoder2.GetString(1580717151), 1280549057, true);
        string text = StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1580593294), 1266519994, true));
        int num5 = (int)StringOps.GetNumber(a4, StringDecoder2.GetString(1580698838), 69051697, true);
        ColorMatchOption a = (ColorMatchOption)StringOps.GetMember(a4, StringDecoder2.GetString(1580696711), 1247572323, true);
        bool flag = StringOps.ToBool(StringOps.GetMember(a4, StringDecoder2.GetString(1579444147), 706732572, true));
        bool a2 = StringOps.ToBool(StringOps.GetMember(a4, StringDecoder2.GetString(1579443807), 741163617, true));
        // Both key arrays are in ascending numeric order, and each value sits at the same position
        // as its key; the two numbers are stored as doubles.
        record = new DynamicObjectMap(new int[4] { 706732572, 741163617, 1247572323, 1266519994 }, new object[4] { flag, a2, a, text }, new int[2] { 69051697, 1280549057 }, new double[2] { num5, num4 });
        // Subtracting one from Add's result gives the new entry's zero-based index. FindPinIndex,
        // FindNodeIndex and GetWidgetIndex make the same adjustment.
        return this.Items.Add(record) - 1;
    }

    /// <summary>
    /// Pins match on GetName alone, so two options with the same name share one index. a3 must not
    /// be null, and GetWidgetIndex maps a null option to 0 instead of calling here.
    /// </summary>
    public int FindPinIndex(ColorMatchOption? a3)
    {
        int num = 0;
        int num2 = 0;
        DynamicArray<object> pins = this.Pins;
        while (num2 < pins.Count)
        {
            ColorMatchOption pin = (ColorMatchOption)pins[num2];
            num2++;
            if (pin.GetName() == a3!.GetName())
            {
                return num;
            }

            num++;
        }

        return this.Pins.Add(a3) - 1;
    }

    /// <summary>
    /// Two nodes match only when all eight named members, turned into text, are equal. When nothing
    /// matches, the object passed in is appended as it is, not copied.
    /// </summary>
    public int FindNodeIndex(object? a4)
    {
        int num = 0;
        int num2 = 0;
        DynamicArray<object> nodes = this.Nodes;
        while (num2 < nodes.Count)
        {
            object? from = nodes[num2];
            num2++;
            if (StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443817), 986739594, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443817), 986739594, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443833), 17776572, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443833), 17776572, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443721), 2106822613, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443721), 2106822613, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443736), 1137859591, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443736), 1137859591, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443755), 731868796, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443755), 731868796, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443768), 1910389422, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443768), 1910389422, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443913), 1306579494, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443913), 1306579494, true))
                && StringOps.ToText(StringOps.GetMember(from, StringDecoder2.GetString(1579443931), 337616472, true)) == StringOps.ToText(StringOps.GetMember(a4, StringDecoder2.GetString(1579443931), 337616472, true)))
            {
                return num;
            }

            num++;
        }

        return this.Nodes.Add(a4) - 1;
    }

    /// <summary>
    /// Link indices start at one. The counter starts at 1, and the result of Add is returned
    /// without subtracting one, although elsewhere in this class that result minus one is the new
    /// zero-based index. So the first distinct link gets 1 and the second gets 2. Links match on
    /// Label alone.
    /// </summary>
    public int FindLinkIndex(Owner2 a5)
    {
        int num = 1;
        int num2 = 0;
        DynamicArray<object> links = this.Links;
        while (num2 < links.Count)
        {
            Owner2 link = (Owner2)links[num2];
            num2++;
            if (link.Label == a5.Label)
            {
                return num;
            }

            num++;
        }

        return this.Links.Add(a5);
    }

    /// <summary>
    /// Returns the index of a widget record equal to the one described, and appends the record if
    /// none matches. Each argument first becomes a number: an item index, a node index for a5's
    /// report, a pin index, a link index, and 2 or 0 for the mark. Records match when all five
    /// numbers and a6 agree and both registries are the very same instances.
    /// </summary>
    public int GetWidgetIndex(object a4, ChartNode a5, bool a6, ProviderRegistry3 a7, ProviderRegistry3 a8, ColorMatchOption a9)
    {
        object report = a5.BuildReport();
        bool hasFirstMark = a5.HasFirstMark;
        // A null a4 or a9 maps to 0, which is the seeded default item or the first seeded pin.
        int num = a4 == null ? 0 : AddItem(a4);
        int value = FindNodeIndex(report);
        int num3 = a9 == null ? 0 : FindPinIndex(a9);
        int num4 = 0;
        int num5 = 0;
        // Example: an a5 with HasFirstMark set and no labelled source, with null a4 and a9, gives
        // item 0, pin 0, link 0 and mark 2.
        if (hasFirstMark)
        {
            num5 = 2;
        }

        int num6 = 0;
        // Only a source that has a label gets a link index. Otherwise the link stays 0, which no
        // real link uses because link indices start at 1.
        if (a5.Source != null && a5.Source.HasLabel)
        {
            num6 = FindLinkIndex(a5.Source);
        }

        DynamicArray<object> widgets = this.Widgets;
        for (int i = 0; i < widgets.Count; i++)
        {
            object? item = widgets[i];
            if ((int)StringOps.GetNumber(item, StringDecoder2.GetString(1579443941), 197336739, true) == num
                && (int)StringOps.GetNumber(item, StringDecoder2.GetString(1579443957), 784334438, true) == value
                && StringOps.ToBool(StringOps.GetMember(item, StringDecoder2.GetString(1579443847), 553284340, true)) == a6
                && (int)StringOps.GetNumber(item, StringDecoder2.GetString(1579443866), 1533054011, true) == num6
                && (int)StringOps.GetNumber(item, StringDecoder2.GetString(1579443876), 1636532260, true) == num3
                && (int)StringOps.GetNumber(item, StringDecoder2.GetString(1579443890), 1955610050, true) == num5
                && ReferenceEquals((ProviderRegistry3)StringOps.GetMember(item, StringDecoder2.GetString(1581168262), 345866559, true), a7)
                && ReferenceEquals((ProviderRegistry3)StringOps.GetMember(item, StringDecoder2.GetString(1581168296), 725387117, true), a8))
            {
                return num4;
            }

            num4++;
        }

        // The new record keeps the objects themselves as well as their indices. As in AddItem, the
        // keys ascend and each value lines up with its key.
        return this.Widgets.Add(new DynamicObjectMap(new int[6] { 345866559, 553284340, 725387117, 1372334274, 1842566773, 1959331973 }, new object[6] { a7, a6, a8, a4, a9, report }, new int[5] { 197336739, 784334438, 1533054011, 1636532260, 1955610050 }, new double[5] { num, value, num6, num3, num5 })) - 1;
    }

    /// <summary>
    /// Sets Order or Id from a double through a cast that drops the fraction, and returns the value
    /// as it was passed. So 3.9 stores 3 but returns 3.9. Any other key goes to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string? a4, int a5, double a6, bool a7)
    {
        switch (a5)
        {
            default:
                return base.GetDoubleWithFlag(a4, a5, a6, a7);
            case 867874398:
                Order = (int)a6;
                return a6;
            case 1289883540:
                Id = (int)a6;
                return a6;
        }
    }

    /// <summary>
    /// Assigns a field using the same integer keys that GetFlags reads. For array fields the value
    /// must cast to IDynamicObject before ResolveObject; other fields are cast directly and throw
    /// on a wrong type. The value passed in is what comes back, not the converted one.
    /// </summary>
    public override object? SetMember(string? a4, int a5, object? a6, bool a7)
    {
        switch (a5)
        {
            default:
                return base.SetMember(a4, a5, a6, a7);
            case 787958185:
                Finished = StringOps.ToBool(a6);
                return a6;
            case 1222649481:
                Layers = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 287142974:
                Pins = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 214458724:
                Widgets = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 1930174510:
                Nodes = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 2131042266:
                Links = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 1244036433:
                Items = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 1043934258:
                Label = StringOps.ToText(a6);
                return a6;
            case 1523855923:
                Title = StringOps.ToText(a6);
                return a6;
            case 1593948455:
                Store = (SettingsStore3)a6;
                return a6;
            case 867874398:
                Order = StringOps.ToInt(a6);
                return a6;
            case 1350212388:
                Entries = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)a6);
                return a6;
            case 1289883540:
                Id = StringOps.ToInt(a6);
                return a6;
            case 1167407163:
                Index = (NodeIndex)a6;
                return a6;
        }
    }

    public override object? GetFlags(string? a4, int a5, bool a6, bool a7, bool a8)
    {
        // Returns a field, the result of a getter, or a TargetMethodBinding bound to this instance
        // whose key Invoke handles. Some arrays can be reached by two keys. For example, 214458724
        // and 58287492 both yield Widgets.
        return a5 switch
        {
            58287492 => this.GetWidgets(),
            207523043 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442446), 207523043),
            214458724 => this.Widgets,
            264234905 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442527), 264234905),
            287142974 => this.Pins,
            372330089 => this.GetLayers(),
            465501702 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442491), 465501702),
            409129426 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442271), 409129426),
            600705507 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442535), 600705507),
            868554830 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442448), 868554830),
            605646673 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442660), 605646673),
            472624768 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442598), 472624768),
            919407034 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442608), 919407034),
            787958185 => this.Finished,
            867874398 => this.Order,
            723013726 => this.GetPins(),
            1233302887 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442627), 1233302887),
            2037312973 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442674), 2037312973),
            1069373655 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442585), 1069373655),
            1634356281 => new TargetMethodBinding(this, StringDecoder2.GetString(1579442274), 1634356281),
            1222649481 => this.Layers,
            1930174510 => this.Nodes,
            2131042266 => this.Links,
            1244036433 => this.Items,
            1043934258 => this.Label,
            1523855923 => this.Title,
            1593948455 => this.Store,
            1350212388 => this.Entries,
            1289883540 => this.Id,
            1167407163 => this.Index,
            1664595898 => this.GetLinks(),
            991849550 => this.GetNodes(),
            1087865201 => this.GetItems(),
            _ => base.GetFlags(a4, a5, a6, a7, a8),
        };
    }

    /// <summary>
    /// Gives Order and Id as doubles and passes every other key to the base class.
    /// </summary>
    public override double GetNumberWithFlags(string? a4, int a5, bool a6, bool a7)
    {
        switch (a5)
        {
            case 867874398:
                return this.Order;
            case 1289883540:
                return this.Id;
            default:
                return base.GetNumberWithFlags(a4, a5, a6, a7);
        }
    }

    /// <summary>
    /// Runs the method that the key names. Arguments are taken from a6 by position and cast without
    /// checks, so a6 must hold at least as many entries as that method takes. Finish returns null,
    /// and value results come back boxed.
    /// </summary>
    public override object? Invoke(string? a4, int a5, object?[] a6)
    {
        switch (a5)
        {
            default:
                return base.Invoke(a4, a5, a6);
            case 600705507:
                return this.FindLinkIndex((Owner2)a6[0]);
            case 465501702:
                return this.AddItem(a6[0]);
            case 472624768:
                return this.GetLayers();
            case 868554830:
                return this.FindPinIndex((ColorMatchOption)a6[0]);
            case 1233302887:
                return this.GetPins();
            case 605646673:
                return this.GetLinks();
            case 2037312973:
                return this.GetWidgets();
            case 1069373655:
                return this.GetNodes();
            case 919407034:
                return this.GetItems();
            case 1634356281:
                return this.GetFinished();
            case 264234905:
                return this.GetWidgetIndex(a6[0], (ChartNode)a6[1], StringOps.ToBool(a6[2]), (ProviderRegistry3)a6[3], (ProviderRegistry3)a6[4], (ColorMatchOption)a6[5]);
            case 207523043:
                return this.FindNodeIndex(a6[0]);
            case 409129426:
                this.Finish();
                break;
        }

        return null;
    }

    /// <summary>
    /// Appends twenty names to a4, then passes the list to the base implementation, so these names
    /// come before anything that call appends.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a4)
    {
        a4.Add(StringDecoder2.GetString(1579442177));
        a4.Add(StringDecoder2.GetString(1579442213));
        a4.Add(StringDecoder2.GetString(1579442235));
        a4.Add(StringDecoder2.GetString(1579442368));
        a4.Add(StringDecoder2.GetString(1579442387));
        a4.Add(StringDecoder2.GetString(1579442428));
        a4.Add(StringDecoder2.GetString(1579442318));
        a4.Add(StringDecoder2.GetString(1579442329));
        a4.Add(StringDecoder2.GetString(1579442357));
        a4.Add(StringDecoder2.GetString(1579443035));
        a4.Add(StringDecoder2.GetString(1579443043));
        a4.Add(StringDecoder2.GetString(1580717382));
        a4.Add(StringDecoder2.GetString(1579443059));
        a4.Add(StringDecoder2.GetString(1579442946));
        a4.Add(StringDecoder2.GetString(1579442960));
        a4.Add(StringDecoder2.GetString(1579443001));
        a4.Add(StringDecoder2.GetString(1579443136));
        a4.Add(StringDecoder2.GetString(1579443155));
        a4.Add(StringDecoder2.GetString(1579443197));
        a4.Add(StringDecoder2.GetString(1579443086));
        base.SetHandler(a4);
    }
}
