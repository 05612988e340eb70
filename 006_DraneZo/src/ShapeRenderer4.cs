/*
 * A non-wrapping layout node that measures to zero size, builds no alternate layout and uses its
 * container as its glyph metrics. It draws by adding a LabelShape2 to the writer as a clip
 * element. The label is built lazily on the first draw, taking its text from a ValueElement two
 * levels up, either found directly or inside a ConfigSection. Later draws reuse the same label and
 * refresh its container, visibility, resources, scale and error state from the parent ReportItem.
 */
using System.Drawing;

internal sealed class ShapeRenderer4 : ParagraphLayout4
{
    private LabelShape2 label;

    public override object Clone()
    {
        object result = base.Clone();
        return result;
    }

    internal override ConfigNode ParentNode()
    {
        // Returns a new, empty node of this type rather than an existing node.
        return new ShapeRenderer4();
    }

    protected override bool AllowWrapping()
    {
        return false;
    }

    internal static string GetLabel()
    {
        return StringDecoder2.GetString(1580487071);
    }

    internal override string GetElementName()
    {
        return GetLabel();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { CharacterTable.GetTagName() };
    }

    public override void DrawImageAt(StyledElement3 target, StyledElement3 style, ContentWriter7 writer, PointF position, SizeF size)
    {
        ReportItem parent = GetParentContainer() as ReportItem;
        // Only the first call builds the label, so it keeps the position, size, path and text from
        // that call. Positions and sizes passed later are ignored.
        if (label == null)
        {
            string path = string.Empty;
            // Without a ReportItem parent, the display path stays empty.
            if (parent != null)
            {
                path = parent.GetDisplayPath();
            }
            label = new LabelShape2(position, path, size);
            ValueElement value = GetParent().GetParent().GetChildren().Find(ValueElement.GetTypeKey()) as ValueElement;
            if (value != null)
            {
                label.SetText(value.GetValueString());
            }
            else
            {
                // Fallback: the value is looked for one level deeper, inside the grandparent's
                // ConfigSection. If neither search finds it, SetText is never called.
                ConfigSection section = GetParent().GetParent().GetChildren().Find(ConfigSection.DefaultName()) as ConfigSection;
                if (section != null)
                {
                    value = section.GetChildren().Find(ValueElement.GetTypeKey()) as ValueElement;
                    if (value != null)
                    {
                        label.SetText(value.GetValueString());
                    }
                }
            }
        }
        // These steps run on every draw, so a lock change since the last draw shows up in the
        // label's visibility.
        label.SetContainer(new StyledElement3());
        label.SetVisible2(!IsLocked());
        if (parent != null)
        {
            // Resource entries come from version settings under the parent's drawing element and
            // under that element's layer. Each level is optional, and any missing one is skipped.
            DrawingElement2 drawing = parent.FindChild(DrawingElement2.GetTypeName()) as DrawingElement2;
            if (drawing != null)
            {
                SettingsReader2 settings = drawing.FindChild(SettingsReader2.GetCategoryName()) as SettingsReader2;
                if (settings != null)
                {
                    VersionSetting version = settings.FindChild(VersionSetting.DefaultName()) as VersionSetting;
                    if (version != null)
                    {
                        label.GetResources().Add(StringDecoder2.GetString(1581165265), version.ReadString());
                    }
                }
                LayerElement layer = drawing.FindChild(LayerElement.GetTypeName()) as LayerElement;
                if (layer != null)
                {
                    VersionSetting layerVersion = layer.FindChild(VersionSetting.DefaultName()) as VersionSetting;
                    if (layerVersion != null)
                    {
                        label.GetResources().Add(StringDecoder2.GetString(1581165258), layerVersion.ReadString());
                    }
                }
            }
            // The scale is read as a double from a named item of the parent and narrowed to float.
            label.SetScale((float)parent.FindItem(StringDecoder2.GetString(1580455751)).ToDouble());
            ReportErrorState((SchemaDescriptor)parent.FindChild(SchemaDescriptor.GetName11()), label);
        }
        writer.AddClipElement(label);
    }

    internal override RectangleF[] SplitBounds(RectangleF rect, SizeF placeholderSize)
    {
        // The placeholder stays empty unless the grandparent has a ConfigSection. When it does,
        // the placeholder starts at rect's top-left with placeholderSize, and the full rect always
        // comes second. Example: rect (10,20,100,50) with size 30x5 gives {(10,20,30,5), rect}.
        ConfigSection section = GetParent().GetParent().FindByTag(ConfigSection.DefaultName()) as ConfigSection;
        RectangleF placeholder = RectangleF.Empty;
        if (section != null) placeholder = new RectangleF(rect.X, rect.Y, placeholderSize.Width, placeholderSize.Height);
        return new RectangleF[] { placeholder, rect };
    }

    internal override SizeF MeasureWithBounds(ContainerNode2 container, IGlyphMetrics metrics)
    {
        return SizeF.Empty;
    }

    internal override StyledElement3 CreateAltLayout(RectangleF rect, float width)
    {
        return null;
    }

    protected override IGlyphMetrics BuildBoxConstraints(ContainerNode2 container, ConfigSection section)
    {
        // The container is cast directly, so it must implement IGlyphMetrics, or the cast throws
        // InvalidCastException. The section is not read.
        return (IGlyphMetrics)container;
    }
}
