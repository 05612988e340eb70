/*
 * A report element whose settings live as named properties. The constructor creates them with
 * defaults, and the getters read them back by casting FindItem(...).GetValue(). The text comes
 * from a ValueElement, found among the children or, when useRegistry is set, peeked from the named
 * registry. When no text is found there, it falls back to the first value of a selection row. Size
 * is computed by ElementSizer. SetText and SetSize reset and re-measure it, and SetText also
 * re-measures the registered dependents.
 */
using System;

internal sealed class ReportItem : ContainerNode2, IDrawableSurface, IGlyphMetrics, IHasStyle, IStyleSheetItem, IRenderable5
{
    /// <summary>
    /// Shared by all instances. Each constructor call increments it and copies the result into
    /// instanceId, so ids start at 1.
    /// </summary>
    private static int instanceCounter;
    private ElementSizer sizer;
    private NamedStackRegistry registry;
    private bool useRegistry;
    private int pageIndex;
    private int instanceId;
    /// <summary>
    /// Nodes re-measured by FlushLayouts whenever SetText runs. RegisterDependent keeps duplicates
    /// out.
    /// </summary>
    private System.Collections.Generic.List<ContainerNode2> dependents = new System.Collections.Generic.List<ContainerNode2>();

    /// <summary>
    /// Getters cast each value to the type given here. A float default written as 0 instead of 0f
    /// would box an int and make GetAscent and similar getters throw InvalidCastException.
    /// Likewise, GetGlyphIndex needs the int 1.
    /// </summary>
    internal ReportItem()
    {
        instanceCounter++;
        instanceId = instanceCounter;
        sizer = new ElementSizer(this);
        PropertyFactory.CreateObject(this, StringDecoder2.GetString(1580226314), EnumNameParser.DocumentPermission.Open);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580461374), string.Empty);
        PropertyFactory.CreateObject(this, StringDecoder2.GetString(1580917150), EnumNameParser.AnchorPosition.TopLeft);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580460464), 1);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580719636), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580719115), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580719855), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580719866), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580917596), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580917585), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580917610), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580917631), 0f);
        PropertyFactory.CreateObject(this, StringDecoder2.GetString(1581033310), EnumNameParser.ElementVisibility.Visible);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580917871), string.Empty);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580455751), 0f);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580374556), string.Empty);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580917849), string.Empty);
        PropertyFactory.Create(this, StringDecoder2.GetString(1580919191), StringDecoder2.GetString(1580916743));
    }

    public override object Clone()
    {
        ReportItem clone = (ReportItem)base.Clone();
        // The clone gets a sizer built around itself instead of sharing the original's, so
        // measuring the clone does not measure the source.
        clone.sizer = new ElementSizer(clone);
        // This resets the page index of the clone, not of the instance being cloned.
        clone.SetPageIndex(0);
        return clone;
    }

    internal override void LoadFromXml(XmlContext context, System.Xml.XmlNode node)
    {
        base.LoadFromXml(context, node);
        DataRefNode dataRef = GetChildren().FindById(StringDecoder2.GetString(1580232925)) as DataRefNode;
        // Only a DataRef child with BindingScope.DataRef queues this item in the context's pending
        // list. Any other child or scope loads normally.
        if (dataRef != null && dataRef.GetSourceKind() == EnumNameParser.BindingScope.DataRef)
        {
            context.GetPendingItems().Add(this);
        }
    }

    internal int GetPageIndex()
    {
        return pageIndex;
    }

    internal void SetPageIndex(int value)
    {
        pageIndex = value;
    }

    public EnumNameParser.DocumentPermission GetDisplayMode()
    {
        return (EnumNameParser.DocumentPermission)FindItem(StringDecoder2.GetString(1580226314)).GetValue();
    }

    public string GetTitle()
    {
        return (string)FindItem(StringDecoder2.GetString(1580919191)).GetValue();
    }

    public EnumNameParser.ElementVisibility GetVisibility()
    {
        return (EnumNameParser.ElementVisibility)FindItem(StringDecoder2.GetString(1581033310)).GetValue();
    }

    /// <summary>
    /// Does nothing when the property is absent. The enum's name string is handed to
    /// TrySetFromString, and its result is ignored.
    /// </summary>
    public void SetVisibility(EnumNameParser.ElementVisibility visibility)
    {
        AttributeRule rule;
        if (GetItems().TryGetValue(StringDecoder2.GetString(1581033310), out rule))
        {
            rule.TrySetFromString(visibility.ToString());
        }
    }

    /// <summary>
    /// Returns a fresh ReportItem rather than an existing parent. SetText relies on the same
    /// pattern, casting the result of ParentNode on a factory-created element to its concrete type.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new ReportItem();
    }

    internal override string GetTagName()
    {
        return StringDecoder2.GetString(1581164947);
    }

    internal override string[] GetChildNames()
    {
        return new string[]
        {
            DefaultHandler2.GetDisplayName(),
            DataRefNode.ReadTypeName(),
            DrawingElement2.GetTypeName(),
            TypeNameProvider2.GetTypeName(),
            ConfigSection.DefaultName(),
            OptionNames.GetDefaultName(),
            CharacterTable.GetTypeName(),
            SettingsRecord2.GetSettingsKey(),
            DescriptorProvider3.GetTypeName(),
            SelectionInfo.GetCategoryName(),
            ImageElementSettings.DefaultTypeName(),
            MeasurementProvider.GetTitle(),
            SettingsReader.GetDisplayName(),
            CombinedDefaults.GetDefaultDisplayName(),
            SpreadsheetOptions.GetTypeName(),
            SchemaDescriptor.GetName11(),
            TypeNameProvider.ResolveTypeName(),
            PlainTextFormat.GetFormatName(),
            XmlNodeSerializer.GetElementName(),
            KeyedTemplate.GetTitle(),
            ValueElement.GetTypeKey()
        };
    }

    /// <summary>
    /// When no child provider exists, a new unattached one is returned. Callers never get null, but
    /// changes to that instance are not stored among the children.
    /// </summary>
    public MeasurementProvider GetGlyphPath()
    {
        MeasurementProvider provider = FindChild(MeasurementProvider.GetTitle()) as MeasurementProvider;
        if (provider == null)
        {
            provider = new MeasurementProvider();
        }
        return provider;
    }

    public EnumNameParser.AnchorPosition GetTransform()
    {
        return (EnumNameParser.AnchorPosition)FindItem(StringDecoder2.GetString(1580917150)).GetValue();
    }

    public float GetAscent()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719855)).GetValue();
    }

    public float GetDescent()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719866)).GetValue();
    }

    public float GetLineGap()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719636)).GetValue();
    }

    public float GetAdvanceWidth()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719115)).GetValue();
    }

    public float GetLeftBearing()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917610)).GetValue();
    }

    public float GetRightBearing()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917596)).GetValue();
    }

    public float GetXMin()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917631)).GetValue();
    }

    public float GetYMin()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917585)).GetValue();
    }

    public int GetGlyphIndex()
    {
        return (int)FindItem(StringDecoder2.GetString(1580460464)).GetValue();
    }

    public System.Drawing.SizeF GetSize()
    {
        // Only Inactive yields an empty size. DrawImage checks Invisible instead, so the two
        // states are handled separately.
        if (GetVisibility() == EnumNameParser.ElementVisibility.Inactive)
        {
            return System.Drawing.SizeF.Empty;
        }
        return sizer.Measure();
    }

    public System.Drawing.SizeF MeasureContent()
    {
        // Forces a fresh measurement, whereas GetSize measures without resetting first.
        sizer.ResetMeasurement();
        return sizer.Measure();
    }

    /// <summary>
    /// Width goes into the property read by GetAdvanceWidth, and height into the one read by
    /// GetLineGap. GetSize's result is discarded; it is called so the sizer measures again, unless
    /// the item is Inactive.
    /// </summary>
    public void SetSize(System.Drawing.SizeF size)
    {
        FindItem(StringDecoder2.GetString(1580719115)).SetValue(size.Width);
        FindItem(StringDecoder2.GetString(1580719636)).SetValue(size.Height);
        sizer.ResetMeasurement();
        GetSize();
    }

    public void DrawImage(ContentWriter7 writer, System.Drawing.PointF location, System.Drawing.SizeF size)
    {
        if (GetVisibility() == EnumNameParser.ElementVisibility.Invisible)
        {
            return;
        }
        sizer.Draw(writer, location, size);
    }

    /// <summary>
    /// Uses the same source switch as ResolveText: the registry entry under GetName4 when
    /// useRegistry is set, otherwise a child looked up by id.
    /// </summary>
    internal ValueElement GetPage()
    {
        if (useRegistry)
        {
            return registry.Peek2(GetName4());
        }
        return GetChildren().FindById(StringDecoder2.GetString(1580704460)) as ValueElement;
    }

    /// <summary>
    /// Any non-null text, even an empty string, counts as not empty. Without text, the item is
    /// empty unless a selection row has at least one child.
    /// </summary>
    internal bool IsEmpty()
    {
        if (ResolveText() != null)
        {
            return false;
        }
        SelectionInfo selection = GetChildren().FindById(SelectionInfo.GetCategoryName()) as SelectionInfo;
        if (selection == null)
        {
            return true;
        }
        return selection.GetChildren().GetCount() <= 0;
    }

    /// <summary>
    /// Checked in this order: the ValueElement's string, then the first value of a selection that
    /// has children, then null. An element whose string is null falls through to the selection.
    /// </summary>
    internal string ResolveText()
    {
        ValueElement value = null;
        if (useRegistry)
        {
            value = registry.Peek2(GetName4());
        }
        else
        {
            value = GetChildren().FindById(ValueElement.GetTypeKey()) as ValueElement;
        }
        string text;
        if (value != null)
        {
            text = value.GetValueString();
            if (text != null)
            {
                return text;
            }
        }
        SelectionInfo selection = GetChildren().FindById(SelectionInfo.GetCategoryName()) as SelectionInfo;
        if (selection != null && selection.GetChildren().GetCount() > 0)
        {
            return selection.GetFirstValue();
        }
        return null;
    }

    internal void SetText(string text)
    {
        ValueElement value = null;
        if (useRegistry)
        {
            value = registry.Peek2(GetName4());
        }
        else
        {
            value = GetChildren().FindById(ValueElement.GetTypeKey()) as ValueElement;
        }
        // With no ValueElement, text goes to the spreadsheet CellText only when selection rows
        // exist and that cell is present. Otherwise a new ValueElement is created, attached, given
        // its default, added to the children and, when useRegistry is set, pushed to the registry.
        if (value == null)
        {
            SelectionInfo selection = GetChildren().FindById(SelectionInfo.GetCategoryName()) as SelectionInfo;
            bool handled = false;
            if (selection != null && selection.GetChildren().GetCount() > 0)
            {
                SpreadsheetOptions options = GetChildren().FindById(SpreadsheetOptions.GetTypeName()) as SpreadsheetOptions;
                if (options != null)
                {
                    CellText cell = options.GetChildren().FindById(CellText.GetElementName()) as CellText;
                    if (cell != null)
                    {
                        cell.SetText(text);
                        handled = true;
                    }
                }
            }
            if (!handled)
            {
                value = (ValueElement)ElementFactory7.GetInstance().CreateElement(ValueElement.GetTypeKey(), Flag.Create).ParentNode();
                value.SetParent(this);
                value.AddDefaultValue();
                GetChildren().Add(value);
                if (useRegistry)
                {
                    registry.Push(GetName4(), value);
                }
            }
        }
        if (value != null)
        {
            value.SetValue(text);
        }
        // Dependents are re-measured before this item's own sizer is reset and measured again.
        FlushLayouts(dependents);
        sizer.ResetMeasurement();
        sizer.Measure();
    }

    /// <summary>
    /// Empties each queried row's children but keeps the rows themselves.
    /// </summary>
    internal void ClearItems()
    {
        foreach (ElementBase8 item in Query(StringDecoder2.GetString(1580917191)).GetItems())
        {
            ((SelectionInfo)item).GetChildren().GetItems().Clear();
        }
    }

    internal void InitializeRows(string text, string alternateText)
    {
        SelectionInfo hiddenRow;
        ItemCollection24 rows = Query(StringDecoder2.GetString(1580917191));
        // Runs only when no rows exist. It creates a normal first row and a second row flagged
        // true and set to Hidden.
        if (rows.GetItems().Count == 0)
        {
            SelectionInfo firstRow = new SelectionInfo();
            GetChildren().Add(firstRow);
            firstRow.SetParent(this);
            rows.Add(firstRow);
            hiddenRow = new SelectionInfo();
            hiddenRow.GetItems()[StringDecoder2.GetString(1580455080)] = new BooleanValueState(true);
            ValueWriter visibility = new ValueWriter();
            visibility.SetValue(EnumNameParser.ElementVisibility.Hidden);
            hiddenRow.GetItems()[StringDecoder2.GetString(1581033310)] = visibility;
            GetChildren().Add(hiddenRow);
            hiddenRow.SetParent(this);
            rows.Add(hiddenRow);
        }
        // Appends one item to every row: alternateText where the flag is true, text otherwise.
        // Starting with no rows, InitializeRows("A","B") gives the first row "A" and the hidden
        // row "B". A second call appends another pair.
        foreach (SelectionInfo row in rows.GetItems())
        {
            if ((bool)row.GetItems()[StringDecoder2.GetString(1580455080)].GetValue())
            {
                row.GetChildren().GetItems().Add(new TitledItem2(row, alternateText));
            }
            else
            {
                row.GetChildren().GetItems().Add(new TitledItem2(row, text));
            }
        }
    }

    /// <summary>
    /// ReportItems get MeasureContent and TextBoxShapes get MeasureSize. Items of any other type
    /// are skipped.
    /// </summary>
    internal static void FlushLayouts(System.Collections.Generic.List<ContainerNode2> items)
    {
        foreach (ContainerNode2 item in items)
        {
            ReportItem report = item as ReportItem;
            if (report != null)
            {
                report.MeasureContent();
                continue;
            }
            TextBoxShape textBox = item as TextBoxShape;
            if (textBox != null)
            {
                textBox.MeasureSize();
            }
        }
    }

    public void RegisterDependent(ContainerNode2 item)
    {
        if (!dependents.Contains(item))
        {
            dependents.Add(item);
        }
    }

    public string GetText()
    {
        return ResolveText();
    }

    internal DrawingElement FindAncestorSheet()
    {
        // Starts at the parent, not at this item, and returns the nearest DrawingElement ancestor
        // or null.
        for (ElementBase8 node = GetParent(); node != null; node = node.GetParent())
        {
            if (node is DrawingElement)
            {
                return (DrawingElement)node;
            }
        }
        return null;
    }

    /// <summary>
    /// A non-null result comes back only when the page has that image child and its data is
    /// missing. No page, no image, or an image with data all give null.
    /// </summary>
    internal ImageElement6 FindStyle()
    {
        ImageElement6 image = null;
        ValueElement page = GetPage();
        if (page != null)
        {
            image = page.GetChildren().FindById(StringDecoder2.GetString(1580688911)) as ImageElement6;
            if (image != null && !image.IsDataMissing())
            {
                return null;
            }
        }
        return image;
    }

    public bool TryHitTest(ref System.Drawing.PointF location, ref System.Drawing.SizeF size)
    {
        // Passes location and size by ref, together with the float property the constructor
        // created with 0f under this key. ClipRotatedRect may adjust both, and its result is
        // returned.
        return TextBoxShape.ClipRotatedRect(ref location, ref size, (float)FindItem(StringDecoder2.GetString(1580455751)).GetValue());
    }

    internal override bool HasOwnLayout()
    {
        return true;
    }
}
