/// <summary>
/// Annotation shape whose metrics are read from named child items and whose decorations are drawn
/// into a writer.
/// </summary>
internal sealed class LabelShape : ContainerNode2, IColorProfileHolder, IDrawableSurface, IGlyphMetrics, IHasStyle
{
    private LayoutContainer2 renderingIntent;

    /// <summary>
    /// A bulleted item's text wins and stops the search. Otherwise the first item under a
    /// BulletArea is used. With no such item the result is an empty string.
    /// </summary>
    internal string FindLabelText()
    {
        string result = string.Empty;
        bool isFirst = true;
        foreach (ElementBase8 item in this.GetChildren().gfqj())
        {
            ReportItem reportItem = item as ReportItem;
            if (reportItem != null)
            {
                BulletArea bulletArea = reportItem.FindRoot() as BulletArea;
                if (bulletArea != null)
                {
                    if (bulletArea.ShouldDrawBullet(reportItem))
                    {
                        result = reportItem.ResolveText();
                        break;
                    }

                    if (isFirst)
                    {
                        result = reportItem.ResolveText();
                        isFirst = false;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Changes the text only when the named item exists and already has non-null text, so an empty
    /// shape is never given text here.
    /// </summary>
    internal void SetLabelText(string text)
    {
        ReportItem reportItem = this.GetChildren().gfqp(StringDecoder2.GetString(1581164947)) as ReportItem;
        if (reportItem != null && reportItem.ResolveText() != null)
        {
            reportItem.SetText(text);
        }
    }

    internal override ConfigNode ParentNode()
    {
        return new LabelShape();
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return StringDecoder2.GetString(1581142827);
    }

    internal override string[] GetChildNames()
    {
        return new string[16]
        {
            DefaultHandler2.GetDisplayName(), DataRefNode.ReadTypeName(), DrawingElement2.GetTypeName(), TypeNameProvider2.GetTypeName(), ConfigSection.DefaultName(), OptionNames.GetDefaultName(), CharacterTable.byvy(), MeasurementProvider.GetTitle(), SettingsReader.GetDisplayName(), CombinedDefaults.GetDefaultDisplayName(),
            SchemaDescriptor.GetName11(), PlainTextFormat.GetFormatName(), XmlNodeSerializer.GetElementName(), StringDecoder2.GetString(1581164947), KeyedTemplate.GetTitle(), ValueElement.GetTypeKey()
        };
    }

    /// <summary>
    /// This and the metric getters below cast the stored item value directly. A missing item or a
    /// value of a different type will throw instead of falling back to a default.
    /// </summary>
    public EnumNameParser.LayoutFlow GetColorProfile()
    {
        return (EnumNameParser.LayoutFlow)FindItem(StringDecoder2.GetString(1580919257)).ekhe();
    }

    public LayoutContainer2 GetRenderingIntent()
    {
        return this.renderingIntent;
    }

    public void SetRenderingIntent(LayoutContainer2 value)
    {
        this.renderingIntent = value;
    }

    /// <summary>
    /// When there is no child provider, a fresh one is returned but not attached, so changes to it
    /// are not stored on the shape.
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
        return (EnumNameParser.AnchorPosition)FindItem(StringDecoder2.GetString(1580917150)).ekhe();
    }

    public float GetAscent()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719855)).ekhe();
    }

    public float GetDescent()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719866)).ekhe();
    }

    public float GetLineGap()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719636)).ekhe();
    }

    public float GetAdvanceWidth()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719115)).ekhe();
    }

    public float GetLeftBearing()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917610)).ekhe();
    }

    public float GetRightBearing()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917596)).ekhe();
    }

    public float GetXMin()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917631)).ekhe();
    }

    public float GetYMin()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917585)).ekhe();
    }

    public int GetGlyphIndex()
    {
        return (int)FindItem(StringDecoder2.GetString(1580460464)).ekhe();
    }

    /// <summary>
    /// Preferred size is always empty, and setting it has no effect.
    /// </summary>
    public System.Drawing.SizeF GetPreferredSize()
    {
        return System.Drawing.SizeF.Empty;
    }

    public void SetPreferredSize(System.Drawing.SizeF size)
    {
    }

    /// <summary>
    /// Draws the decorator first, then the drawing element, then the optional outline, so later
    /// parts paint over earlier ones within one state element.
    /// </summary>
    public void DrawImage(ContentWriter7 writer, System.Drawing.PointF position, System.Drawing.SizeF size)
    {
        ShapeDecorator decorator = FindChild(ShapeDecorator.DisplayName()) as ShapeDecorator;
        StyledElement3 element = new StyledElement3();
        // When the decorator is not a direct child, it is looked up one level down, under the
        // value element.
        if (decorator == null)
        {
            ValueElement valueElement = FindChild(ValueElement.GetTypeKey()) as ValueElement;
            decorator = valueElement?.GetChildren().gfqp(ShapeDecorator.DisplayName()) as ShapeDecorator;
        }

        decorator?.Draw(element, position, size, 0f, ColorMode2.Rgb, false);
        (FindChild(DrawingElement2.GetTypeName()) as DrawingElement2)?.Draw(element, position, size, 0f, ColorMode2.Rgb, false);
        // The red rectangle over the full bounds is added only when the writer is locked and a
        // schema child is present.
        if (writer.IsLocked() && FindChild(SchemaDescriptor.GetName11()) is SchemaDescriptor)
        {
            GraphicsPath2 path = new GraphicsPath2();
            ClosedPath closedPath = new ClosedPath();
            closedPath.AddRectangle(new System.Drawing.RectangleF(position, size));
            path.AddChild(closedPath);
            closedPath.SetClosed(true);
            path.SetFillPaint(new StrokeStyle5(ColorValue9.Red));
            element.AddChild(path);
        }

        writer.AddStateElement(element);
    }

    internal override bool __naddd2620ef723f227848bb32()
    {
        return true;
    }
}
