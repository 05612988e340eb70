/*
 * Walks a ComponentState and its layers, rows, route groups and chart nodes, reporting each
 * element to an IDocumentBuilder in a fixed order. VisitModule is the entry point. It brackets the
 * walk with AddBookmark and RemoveBookmark and sends each layer, then either its rows or its node
 * groups. After that it sends the state's listeners, pins, items, nodes, links and keys.
 * VisitNodes tracks an open filter and an open group element in PendingFilter and PendingGroup,
 * and CloseGroup and CloseSection emit the matching removals. SetMember, GetFlags and Invoke
 * expose fields and methods by numeric member id.
 */
using System;

class TreeVisitor : DynamicMemberBase
{
    /// <summary>
    /// Must be assigned, through SetSink or by member id, before VisitModule runs, because
    /// VisitModule calls it unconditionally.
    /// </summary>
    public IDocumentBuilder Builder;
    /// <summary>
    /// True while the filter added by AddFilter in VisitNodes has not yet been removed by
    /// CloseSection.
    /// </summary>
    public bool PendingFilter;
    /// <summary>
    /// True while the group element added by AddElement has not yet been removed by CloseGroup.
    /// </summary>
    public bool PendingGroup;
    public bool Enabled;
    /// <summary>
    /// In this class, Active is only set and read by member id; none of the walk methods check it.
    /// </summary>
    public bool Active;

    public TreeVisitor() : base()
    {
        Reset(this);
    }

    /// <summary>
    /// Restores the defaults: enabled and active, with no filter or group open. It is static and
    /// protected, so derived classes can reuse it.
    /// </summary>
    protected static void Reset(TreeVisitor a)
    {
        a.Active = true;
        a.Enabled = true;
        a.PendingGroup = false;
        a.PendingFilter = false;
    }

    /// <summary>
    /// Closes any pending group first and then removes the filter for b. Removals therefore come in
    /// the reverse order of the AddFilter and AddElement calls in VisitNodes.
    /// </summary>
    public virtual void CloseSection(RouteGroup a, Command b)
    {
        CloseGroup(a);

        if (PendingFilter)
        {
            Builder.RemoveFilter(b);
            PendingFilter = false;
        }
    }

    public virtual void SetSink(IDocumentBuilder a)
    {
        Builder = a;
    }

    public virtual bool IsEnabled()
    {
        return Enabled;
    }

    /// <summary>
    /// Returns the value it was given, and Invoke passes that value back to dynamic callers.
    /// </summary>
    public virtual bool SetEnabled(bool a)
    {
        Enabled = a;
        return a;
    }

    public virtual void CloseGroup(RouteGroup a)
    {
        // When no group is pending, a is ignored entirely. This is why VisitNodes can pass a null
        // previous group.
        if (PendingGroup)
        {
            Builder.RemoveElement(a);
            PendingGroup = false;
        }
    }

    /// <summary>
    /// Sends every marked range of the node to the builder as a transform. Each entry is cast to
    /// Glyph2, so any other type throws InvalidCastException.
    /// </summary>
    public virtual void VisitAttributes(ChartNode a)
    {
        int rangeIndex = 0;
        DynamicArray<object> ranges = a.GetMarkedRanges();

        while (rangeIndex < (ranges.Count))
        {
            Glyph2 glyph = (Glyph2)(ranges[rangeIndex]);
            rangeIndex++;
            Builder.AddTransform(glyph);
        }
    }

    public virtual void VisitNodes(Command a, ComponentState b, bool c)
    {
        RouteGroup group;
        ChartNode node;
        int regionIndex;
        int labelIndex;
        int nodeIndex;
        int nodeRegionIndex;
        int nodeLabelIndex;

        // For a finished state, anchored groups use their second stop instead of their first:
        // GetFinished true gives startIndex 1, so GetStops()[1] is the stop inserted and visited.
        int startIndex = (b.GetFinished()) ? 1 : 0;
        RouteGroup previous = null;
        int groupIndex = 0;
        ChartNode firstStop;
        DynamicArray<object> groups = a.Groups;

        while (groupIndex < (groups.Count))
        {
            group = (RouteGroup)(groups[groupIndex]);
            groupIndex++;

            // The previous group's element is closed before the next group is handled, so each
            // non-anchored group gets its own AddElement and RemoveElement pair.
            if (previous != null)
            {
                CloseGroup(previous);
            }

            // While the visitor is enabled, an anchored group is written as a single insertion
            // point. Any other group has its stops inserted one by one, inside an open filter and
            // group element.
            if (group.IsAnchored && Enabled)
            {
                // The previous group was already closed above, so this call mainly removes a
                // filter left open by earlier non-anchored groups.
                CloseSection(previous, a);

                // With no keys there is nothing to look up, so the startIndex stop is inserted
                // with no item.
                if ((b.GetKeys().Count) == 0)
                {
                    Builder.InsertAt(((ChartNode)group.GetStops()[startIndex]), null, b.GetFinished());
                }
                else
                {
                    // When keys exist, the group's first real stop is inserted instead of the
                    // startIndex stop.
                    firstStop = group.FirstRealStop();

                    // A group with no real stop gets no insertion, but its startIndex stop is
                    // still visited below.
                    if (firstStop != null)
                    {
                        // The slot is checked on firstStop, the same node whose SlotA the lookup
                        // below uses.
                        if (((firstStop.SlotA)) < ((b.GetKeys().Count)))
                        {
                            // Example: with three keys and SlotA 1, keys[1] is looked up, and the
                            // number that results selects the entry in GetItems(). A SlotA of 3 or
                            // more takes the else branch and gets no item.
                            Builder.InsertAt(firstStop, ((b.GetItems())[(int)(StringOps.GetMember(b.GetKeys()[(firstStop.SlotA)], StringDecoder2.DecodeString(1579443941), 197336739, true))]), b.GetFinished());
                        }
                        else
                        {
                            Builder.InsertAt(firstStop, null, b.GetFinished());
                        }
                    }
                }

                // The attributes and regions are always taken from the startIndex stop, even when
                // firstStop was the node inserted.
                if (((ChartNode)group.GetStops()[startIndex]) != null)
                {
                    if (((ChartNode)group.GetStops()[startIndex]).HasOpenNode())
                    {
                        VisitAttributes(((ChartNode)group.GetStops()[startIndex]));
                    }

                    if (((ChartNode)group.GetStops()[startIndex]).Entries != null)
                    {
                        regionIndex = 0;
                        DynamicArray<object> regions = ((ChartNode)group.GetStops()[startIndex]).Entries;

                        while (regionIndex < (regions.Count))
                        {
                            Cluster region = (Cluster)(regions[regionIndex]);
                            regionIndex++;
                            Builder.AddRegion(region);
                            labelIndex = 0;
                            DynamicArray<object> labels = region.Labels;

                            while (labelIndex < (labels.Count))
                            {
                                LabelGroup label = (LabelGroup)(labels[labelIndex]);
                                labelIndex++;
                                // Each label's listener is removed from the builder right after
                                // its region has been added.
                                Builder.RemoveListener(label.Listener);
                            }
                        }
                    }
                }
            }
            else
            {
                // The filter stays open across consecutive non-anchored groups until CloseSection
                // runs. The group element is reopened for each group, because CloseGroup cleared
                // it above.
                if (PendingFilter == false)
                {
                    Builder.AddFilter(a);
                    PendingFilter = true;
                }

                if (PendingGroup == false)
                {
                    Builder.AddElement(group);
                    PendingGroup = true;
                }

                nodeIndex = 0;
                DynamicArray<object> stops = group.GetStops();

                while (nodeIndex < (stops.Count))
                {
                    node = (ChartNode)(stops[nodeIndex]);
                    nodeIndex++;

                    if (node.HasOpenNode())
                    {
                        VisitAttributes(node);
                    }

                    // Fixed nodes are skipped unless c is true. VisitModule passes true when it
                    // walks a whole layer and false for its rows.
                    if (c || node.IsFixed == false)
                    {
                        if (b.GetKeys().Count == 0)
                        {
                            Builder.Insert(node, null);
                        }
                        else if (((((node.SlotA)) < (b.GetKeys().Count))))
                        {
                            // This is the same slot lookup as for anchored groups, but it uses the
                            // node's own SlotA.
                            Builder.Insert(node, ((b.GetItems())[(int)(StringOps.GetMember(b.GetKeys()[(node.SlotA)], StringDecoder2.DecodeString(1579443941), 197336739, true))]));
                        }
                        else
                        {
                            Builder.Insert(node, null);
                        }

                        if (node.Entries != null)
                        {
                            nodeRegionIndex = 0;
                            DynamicArray<object> nodeRegions = node.Entries;

                            while (nodeRegionIndex < (nodeRegions.Count))
                            {
                                Cluster nodeRegion = (Cluster)(nodeRegions[nodeRegionIndex]);
                                nodeRegionIndex++;
                                Builder.AddRegion(nodeRegion);
                                nodeLabelIndex = 0;
                                DynamicArray<object> nodeLabels = nodeRegion.Labels;

                                while (nodeLabelIndex < (nodeLabels.Count))
                                {
                                    LabelGroup nodeLabel = (LabelGroup)(nodeLabels[nodeLabelIndex]);
                                    nodeLabelIndex++;
                                    Builder.RemoveListener(nodeLabel.Listener);
                                }
                            }
                        }

                        // Each Insert in this branch is paired with exactly one EndInsert, after
                        // the node's regions.
                        Builder.EndInsert();
                    }
                }
            }

            previous = group;
        }

        // Closes the last group and any open filter, so that no AddElement or AddFilter from this
        // call is left without its removal.
        CloseSection(previous, a);
    }

    public virtual void VisitModule(ComponentState a, bool b)
    {
        // Clears any pending state, so that state left from an earlier walk cannot trigger
        // removals of elements this walk never added.
        PendingFilter = false;
        PendingGroup = false;

        Builder.AddBookmark(a);
        GridLayout3 layer;
        int layerIndex;
        int glyphIndex;
        int rowIndex;
        int rowGlyphIndex;
        int listenerIndex;
        int pinIndex;
        int itemIndex;
        int nodeIndex;
        int linkIndex;
        Glyph2 glyph;
        Command row;
        layerIndex = 0;
        DynamicArray<object> layers = a.GetLayers();

        while (layerIndex < (layers.Count))
        {
            layer = (GridLayout3)(layers[layerIndex]);
            layerIndex++;
            Builder.AddNode(layer);

            // When b is true, the whole layer is treated as one command and its fixed nodes are
            // inserted too. When b is false, the owner's glyphs are sent first, then each row,
            // either as an action or as a node walk that skips fixed nodes.
            if (b)
            {
                VisitNodes(layer, a, true);
            }
            else
            {
                glyphIndex = 0;
                DynamicArray<object> glyphs = layer.GetOwner().Glyphs;

                while (glyphIndex < (glyphs.Count))
                {
                    glyph = (Glyph2)(glyphs[glyphIndex]);
                    glyphIndex++;
                    // Outline is set before the active check, so inactive glyphs get their owner
                    // assigned even though they are not sent.
                    glyph.Outline = layer.GetOwner();

                    if (glyph.IsActive)
                    {
                        Builder.AddTransform(glyph);
                    }
                }

                rowIndex = 0;
                DynamicArray<object> rows = layer.Rows;

                while (rowIndex < (rows.Count))
                {
                    row = (Command)(rows[rowIndex]);
                    rowIndex++;

                    if (row.IsAction())
                    {
                        Builder.AddAction(row.Action);
                    }
                    else
                    {
                        VisitNodes(row, a, false);
                    }
                }
            }

            rowGlyphIndex = 0;
            DynamicArray<object> ownerGlyphs = layer.GetOwner().Glyphs;

            while (rowGlyphIndex < (ownerGlyphs.Count))
            {
                Glyph2 rowGlyph = (Glyph2)(ownerGlyphs[rowGlyphIndex]);
                rowGlyphIndex++;

                // Any glyph whose Row is not -1 sets HasRows on the owner. This loop never sets
                // HasRows back to false, so a value that is already true stays true.
                if ((((rowGlyph.Row)) != ((-1))))
                {
                    layer.GetOwner().HasRows = true;
                }
            }

            // The owner shape is added after its glyphs and rows have been handled and HasRows has
            // been settled.
            Builder.AddShape(layer.GetOwner());
        }

        listenerIndex = 0;
        DynamicArray<object> listeners = a.Parent.Listeners;

        while (listenerIndex < (listeners.Count))
        {
            // Each listener entry is resolved from its dynamic object into an array before it is
            // sent.
            DynamicArray<object> listener = (DynamicArray<object>)(DynamicArray<object>.ResolveObject<object>((IDynamicObject)(listeners[listenerIndex])));
            listenerIndex++;
            Builder.AddListener(listener);
        }

        pinIndex = 0;
        DynamicArray<object> pins = a.GetPins();

        while (pinIndex < (pins.Count))
        {
            ColorMatchOption pin = (ColorMatchOption)(pins[pinIndex]);
            pinIndex++;
            Builder.AddAnnotation(pin);
        }

        itemIndex = 0;
        DynamicArray<object> items = a.GetItems();

        while (itemIndex < (items.Count))
        {
            object item = items[itemIndex];
            itemIndex++;
            Builder.SetTag(item);
        }

        nodeIndex = 0;
        DynamicArray<object> nodes = a.GetNodes();

        while (nodeIndex < (nodes.Count))
        {
            object node = nodes[nodeIndex];
            nodeIndex++;
            Builder.SetValue(node);
        }

        linkIndex = 0;
        DynamicArray<object> links = a.GetLinks();

        while (linkIndex < (links.Count))
        {
            Owner2 link = (Owner2)(links[linkIndex]);
            linkIndex++;
            Builder.SetStyle(link);
        }

        int keyIndex = 0;
        DynamicArray<object> keys = a.GetKeys();

        while (keyIndex < (keys.Count))
        {
            object key = keys[keyIndex];
            keyIndex = keyIndex + 1;
            // Every key is sent together with the whole link list, not with a single link.
            Builder.SetProperty(key, a.GetLinks());
        }

        Builder.RemoveBookmark(a);
    }

    /// <summary>
    /// Assigns a field by numeric member id and returns the incoming value unchanged. The flag
    /// values are converted with StringOps.ToBool. Unknown ids fall through to the base class.
    /// </summary>
    public override object SetMember(string a, int b, object c, bool d)
    {
        switch (b)
        {
            case 913564007: Active = StringOps.ToBool(c); return c;

            case 902550771: Enabled = StringOps.ToBool(c); return c;

            // This id goes through the virtual SetEnabled, so an override in a derived class runs,
            // unlike the direct field write just above.
            case 338250963: SetEnabled(StringOps.ToBool(c)); return c;

            case 47476433: PendingGroup = StringOps.ToBool(c); return c;

            case 1129559517: PendingFilter = StringOps.ToBool(c); return c;

            case 590488494: Builder = ((IDocumentBuilder)(c)); return c;
        }

        return base.SetMember(a, b, c, d);
    }

    /// <summary>
    /// Returns a field's value for field ids. For method ids it returns a TargetMethodBinding tied
    /// to this instance and carrying the same id that Invoke switches on. Unknown ids go to the
    /// base class.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 47476433: return PendingGroup;

            case 338250963: return IsEnabled();

            case 478081898: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396231), 478081898);

            case 673563979: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396312), 673563979);

            case 518020214: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396321), 518020214);

            case 902550771: return Enabled;

            case 590488494: return Builder;

            case 1388731251: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396119), 1388731251);

            case 1994484946: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396135), 1994484946);

            case 1424319623: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396300), 1424319623);

            case 1980844076: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396261), 1980844076);

            case 1855359359: return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579396276), 1855359359);

            case 913564007: return Active;

            case 1129559517: return PendingFilter;
        }

        return base.GetFlags(a, b, c, d, e);
    }

    /// <summary>
    /// Dispatches a method id to its method, taking the arguments from c by position. An array that
    /// is too short throws IndexOutOfRangeException. Only SetEnabled and IsEnabled return a value;
    /// the other cases return null.
    /// </summary>
    public override object Invoke(string a, int b, object[] c)
    {
        switch (b)
        {
            case 1388731251: VisitModule(((ComponentState)(c[0])), StringOps.ToBool(c[1])); return null;

            case 673563979: CloseGroup(((RouteGroup)(c[0]))); return null;

            case 1994484946: VisitNodes(((Command)(c[0])), ((ComponentState)(c[1])), StringOps.ToBool(c[2])); return null;

            case 1424319623: VisitAttributes(((ChartNode)(c[0]))); return null;

            case 1980844076: SetSink(((IDocumentBuilder)(c[0]))); return null;

            case 1855359359: CloseSection(((RouteGroup)(c[0])), ((Command)(c[1]))); return null;

            case 518020214: return SetEnabled(StringOps.ToBool(c[0]));

            case 478081898: return IsEnabled();
        }

        return base.Invoke(a, b, c);
    }

    /// <summary>
    /// Adds six names to the list before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.DecodeString(1579396959));
        a.Add(StringDecoder2.DecodeString(1579396970));
        a.Add(StringDecoder2.DecodeString(1579396876));
        a.Add(StringDecoder2.DecodeString(1579396886));
        a.Add(StringDecoder2.DecodeString(1579396899));
        a.Add(StringDecoder2.DecodeString(1579397070));

        base.SetHandler(a);
    }
}
