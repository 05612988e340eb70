using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

/// <summary>
/// A text box element with its stored properties, measurement and layout.
/// </summary>
internal sealed class TextBoxShape : ContainerNode2, IDrawableSurface, IGlyphMetrics, IHasStyle, IStyleSheetItem, IRenderable5
{
    /// <summary>
    /// Measures and draws this element; recreated for each clone.
    /// </summary>
    private ElementSizer sizer;

    /// <summary>
    /// Lays out the text content.
    /// </summary>
    private TextLayout textLayout = new TextLayout();

    /// <summary>
    /// Containers whose layouts are flushed when the text changes.
    /// </summary>
    private List<ContainerNode2> linkedContainers = new List<ContainerNode2>();

    /// <summary>
    /// Initializes the default property values.
    /// </summary>
    internal TextBoxShape()
    {
        // Each property is registered under a key with its default; the getters below read by the
        // same keys, so a key here and its getter must stay in step or the getter finds nothing.
        PropertyFactory.CreateObject(this, StringDecoder2.GetString(1580917150), EnumNameParser.AnchorPosition.TopLeft);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580460464), 1);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580719636), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580917577), string.Empty);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580917596), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580917585), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580917610), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580917631), 0f);
        // Visibility starts as Visible; Inactive later makes measuring return an empty size and
        // Invisible makes drawing do nothing, but neither stops the other.
        PropertyFactory.CreateObject(this, StringDecoder2.GetString(1581033310), EnumNameParser.ElementVisibility.Visible);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580917871), string.Empty);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580455751), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580719115), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580719855), 0f);
        PropertyFactory.Create((ElementBase8)this, StringDecoder2.GetString(1580719866), 0f);
        // The sizer holds a reference to this element, so it is created last, after every property
        // it reads has been registered.
        sizer = new ElementSizer(this);
    }

    /// <summary>
    /// Creates a shallow copy with its own sizer.
    /// </summary>
    /// <returns>The cloned element.</returns>
    public override object Clone()
    {
        // The base clone is shallow, so without a new sizer the copy would measure and draw
        // through the original's properties.
        TextBoxShape clone = (TextBoxShape)base.Clone();
        // The text layout and the linked containers list are not replaced here, so the clone
        // shares them with the original.
        clone.sizer = new ElementSizer(clone);
        return clone;
    }

    /// <summary>
    /// Creates a new <see cref="TextBoxShape"/> instance.
    /// </summary>
    /// <returns>New instance.</returns>
    internal override ConfigNode ParentNode()
    {
        return new TextBoxShape();
    }

    /// <summary>
    /// Gets the name of this element.
    /// </summary>
    /// <returns>Element name.</returns>
    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return StringDecoder2.GetString(1580917884);
    }

    /// <summary>
    /// Returns accepted child element names.
    /// </summary>
    /// <returns>Accepted names.</returns>
    internal override string[] GetChildNames()
    {
        return new[] { DefaultHandler2.GetDisplayName(), DrawingElement2.GetTypeName(), ConfigSection.DefaultName(), OptionNames.GetDefaultName(), CharacterTable.byvy(), SettingsRecord2.GetSettingsKey(), ImageElementSettings.DefaultTypeName(), MeasurementProvider.GetTitle(), SettingsReader.GetDisplayName(), CombinedDefaults.GetDefaultDisplayName(), SpreadsheetOptions.GetTypeName(), ValueElement.GetTypeKey(), KeyedTemplate.GetTitle() };
    }

    /// <summary>Gets the <see cref="MeasurementProvider"/> child, or a new one when there is none.</summary>
    /// <returns>The <see cref="MeasurementProvider"/> value.</returns>
    public MeasurementProvider GetGlyphPath()
    {
        // A missing child yields a fresh detached instance, so changes made to it are not stored
        // on this element.
        return FindChild(MeasurementProvider.GetTitle()) as MeasurementProvider ?? new MeasurementProvider();
    }

    /// <summary>Gets the stored anchor position.</summary>
    /// <returns>The anchor position.</returns>
    public EnumNameParser.AnchorPosition GetTransform()
    {
        // The stored object is cast straight to the enum; a value of another type set under this
        // key would throw here.
        return (EnumNameParser.AnchorPosition)FindItem(StringDecoder2.GetString(1580917150)).ekhe();
    }

    /// <summary>Gets the stored visibility.</summary>
    /// <returns>The visibility.</returns>
    public EnumNameParser.ElementVisibility GetVisibility()
    {
        return (EnumNameParser.ElementVisibility)FindItem(StringDecoder2.GetString(1581033310)).ekhe();
    }

    /// <summary>Gets the stored ascent.</summary>
    /// <returns>The ascent.</returns>
    public float GetAscent()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719855)).ekhe();
    }

    /// <summary>Gets the stored descent.</summary>
    /// <returns>The descent.</returns>
    public float GetDescent()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719866)).ekhe();
    }

    /// <summary>
    /// Gets the stored line gap, which also holds the height set by <see cref="ApplySize2"/>.
    /// </summary>
    /// <returns>The line gap.</returns>
    public float GetLineGap()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719636)).ekhe();
    }

    /// <summary>
    /// Gets the stored advance width, which also holds the width set by <see cref="ApplySize2"/>.
    /// </summary>
    /// <returns>The advance width.</returns>
    public float GetAdvanceWidth()
    {
        return (float)FindItem(StringDecoder2.GetString(1580719115)).ekhe();
    }

    /// <summary>Gets the stored left bearing.</summary>
    /// <returns>The left bearing.</returns>
    public float GetLeftBearing()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917610)).ekhe();
    }

    /// <summary>Gets the stored right bearing.</summary>
    /// <returns>The right bearing.</returns>
    public float GetRightBearing()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917596)).ekhe();
    }

    /// <summary>Gets the stored minimum x.</summary>
    /// <returns>The minimum x.</returns>
    public float GetXMin()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917631)).ekhe();
    }

    /// <summary>
    /// Gets the stored minimum y.
    /// </summary>
    /// <returns>The minimum y.</returns>
    public float GetYMin()
    {
        return (float)FindItem(StringDecoder2.GetString(1580917585)).ekhe();
    }

    /// <summary>
    /// Gets the stored glyph index.
    /// </summary>
    /// <returns>The glyph index.</returns>
    public int GetGlyphIndex()
    {
        return (int)FindItem(StringDecoder2.GetString(1580460464)).ekhe();
    }

    /// <summary>
    /// Gets the text of the value child.
    /// </summary>
    /// <returns>The text, or an empty string when there is no value child.</returns>
    internal string GetText2()
    {
        // When there is no value child, reading gives an empty string and writing in SetText does
        // nothing.
        ValueElement arg = GetChildren().gfqp(StringDecoder2.GetString(1580704460)) as ValueElement;
        if (arg == null)
        {
            return string.Empty;
        }

        return arg.GetValueString();
    }

    /// <summary>
    /// Stores the text in the value child and flushes the linked layouts.
    /// </summary>
    /// <param name="content">Stored content.</param>
    internal void SetText(string content)
    {
        ValueElement arg = GetChildren().gfqp(StringDecoder2.GetString(1580704460)) as ValueElement;
        if (arg == null)
        {
            // Without a value child nothing is stored and the linked layouts are left untouched.
            return;
        }

        arg.SetValue(content);
        // Flushing comes after the new value is stored, so linked containers lay out again against
        // the new text.
        ReportItem.FlushLayouts(linkedContainers);
    }

    /// <summary>
    /// Links a container whose layout is flushed when the text changes.
    /// </summary>
    /// <param name="element">Linked container.</param>
    public void __n8587d4ceefdd3dfdfed1f185(ContainerNode2 element)
    {
        // The contains check keeps each container in the list once, so repeated links do not flush
        // the same layout twice.
        if (!linkedContainers.Contains(element))
        {
            linkedContainers.Add(element);
        }
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <returns>The text.</returns>
    public string GetText()
    {
        return GetText2();
    }

    /// <summary>
    /// Measures the element; an inactive element has no size.
    /// </summary>
    /// <returns>Measured size.</returns>
    public SizeF GetPreferredSize()
    {
        // Only Inactive removes the size; an Invisible element is still measured and keeps its
        // space in the layout.
        if (GetVisibility() == EnumNameParser.ElementVisibility.Inactive)
        {
            return SizeF.Empty;
        }

        return this.sizer.Measure();
    }

    /// <summary>
    /// Measures the element anew.
    /// </summary>
    /// <returns>Measured size.</returns>
    public SizeF MeasureSize()
    {
        // Resetting first discards any cached measurement, so this always measures anew, unlike
        // GetPreferredSize.
        this.sizer.ResetMeasurement();
        return this.sizer.Measure();
    }

    /// <summary>
    /// Stores the specified size and measures again.
    /// </summary>
    /// <param name="size">New size.</param>
    public void ApplySize2(SizeF size)
    {
        // The width and height are written into the advance width and line gap keys, so those
        // getters then return the applied size.
        FindItem(StringDecoder2.GetString(1580719115)).ekhf(size.Width);
        FindItem(StringDecoder2.GetString(1580719636)).ekhf(size.Height);
        // Resetting before measuring makes the new size take effect; without it a cached result
        // could stay.
        this.sizer.ResetMeasurement();
        // The result is not used; the call only refreshes the sizer's measurement, and returns
        // empty at once when Inactive.
        GetPreferredSize();
    }

    /// <summary>
    /// Draws the element unless it is invisible.
    /// </summary>
    /// <param name="g">Target writer.</param>
    /// <param name="location">Location.</param>
    /// <param name="size">Size.</param>
    public void DrawImage(ContentWriter7 g, PointF location, SizeF size)
    {
        // Only Invisible skips drawing; an Inactive element is still drawn, at whatever size the
        // caller passes.
        if (GetVisibility() == EnumNameParser.ElementVisibility.Invisible)
        {
            return;
        }

        this.sizer.ajze(g, location, size);
    }

    /// <summary>
    /// Rotates the location and size by the stored rotation angle.
    /// </summary>
    /// <param name="location">Location.</param>
    /// <param name="size">Size.</param>
    /// <returns>True when the bounds were rotated.</returns>
    public bool TryClip(ref PointF location, ref SizeF size)
    {
        // The stored rotation angle is read as a float in degrees; zero leaves the bounds
        // unchanged and returns false.
        return ClipRotatedRect(ref location, ref size, (float)FindItem(StringDecoder2.GetString(1580455751)).ekhe());
    }

    /// <summary>
    /// Rotates the bounds around their location and replaces them with the enclosing rectangle.
    /// </summary>
    /// <param name="location">Location.</param>
    /// <param name="size">Size.</param>
    /// <param name="angle">Rotation angle in degrees.</param>
    /// <returns>True when rotation was applied.</returns>
    internal static bool ClipRotatedRect(ref PointF location, ref SizeF size, float angle)
    {
        // An exact zero returns early, so callers can tell from the result whether the bounds
        // changed.
        if (angle.Equals(0f))
        {
            return false;
        }

        // The matrix starts as a translation to the location, so the corners below are taken
        // relative to it and land in absolute coordinates.
        var matrix = new TransformMatrix4(1f, 0f, 0f, 1f, location.X, location.Y);
        // The angle is negated before rotating, so the sign of the stored angle is reversed in the
        // transform.
        matrix.ffsl(-angle);

        // All four corners are transformed, so the rectangle built from them encloses the full
        // turned box.
        var rotatedMin = matrix.ffsd(new PointF(0, 0));
        var rotatedMax = matrix.ffsd(new PointF(size.Width, size.Height));
        var rotatedTopRight = matrix.ffsd(new PointF(size.Width, 0));
        var rotatedBottomLeft = matrix.ffsd(new PointF(0, size.Height));

        // Taking min and max per axis gives a rectangle with non-negative width and height
        // whichever way the corners turned.
        var rect = RectangleF.FromLTRB(
            Math.Min(Math.Min(rotatedMin.X, rotatedMax.X), Math.Min(rotatedTopRight.X, rotatedBottomLeft.X)),
            Math.Min(Math.Min(rotatedMin.Y, rotatedMax.Y), Math.Min(rotatedTopRight.Y, rotatedBottomLeft.Y)),
            Math.Max(Math.Max(rotatedMin.X, rotatedMax.X), Math.Max(rotatedTopRight.X, rotatedBottomLeft.X)),
            Math.Max(Math.Max(rotatedMin.Y, rotatedMax.Y), Math.Max(rotatedTopRight.Y, rotatedBottomLeft.Y)));

        location = rect.Location;
        size = rect.Size;
        return true;
    }

    /// <summary>
    /// Measures the text of the given container.
    /// </summary>
    /// <param name="owner">Owning container.</param>
    /// <returns>Measured size, or <see cref="SizeF.Empty"/>.</returns>
    internal SizeF MeasureControl(ContainerNode2 owner)
    {
        // An owner without a value child measures as empty and nothing below runs.
        if (!(owner.FindChild(ValueElement.GetTypeKey()) is ValueElement text))
        {
            return SizeF.Empty;
        }

        var renderInfo = new SessionState2(owner);
        renderInfo.SetDisplay(owner.FindChild(MeasurementProvider.GetTitle()) as MeasurementProvider);
        renderInfo.SetSettings(owner.FindChild(SettingsReader.GetDisplayName()) as SettingsReader);

        // Settings start from the owner's settings child, which may be missing; the frame setting
        // is added only when a settings reader is present.
        var context = new SettingsMap(owner.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2);
        if (renderInfo.GetSettings() != null)
        {
            context.Set(FormatKey.FrameSetting, (PropertyValue3)renderInfo.GetSettings().GetFrameSetting());
        }

        // A version setting found by the selector sets the options; without one the options keep
        // their default.
        if (owner.SelectFirst(StringDecoder2.GetString(1580916860)) is VersionSetting version)
        {
            renderInfo.SetOptions(version.ReadVersion());
        }

        // Enabled and locked are cleared before the layout runs, so they are set last, after the
        // display, settings and options.
        renderInfo.SetBridge(owner as IGlyphMetrics);
        renderInfo.SetEnabled(false);
        renderInfo.SetLocked(false);
        // True asks BuildContexts to trim the text, so leading and trailing whitespace does not
        // count in the measured size.
        return this.textLayout.Layout(BuildContexts(context, text, true), renderInfo);
    }

    /// <summary>
    /// Builds the settings list for the text, trimming the text when requested.
    /// </summary>
    /// <param name="context">Settings.</param>
    /// <param name="text">Value element.</param>
    /// <param name="normalizeText">True to trim text; otherwise false.</param>
    /// <returns>Settings list.</returns>
    private List<SettingsMap> BuildContexts(SettingsMap context, ValueElement text, bool normalizeText)
    {
        var contexts = new List<SettingsMap>();

        // A string child whose kind matches the key is parsed as markup, which fills the list
        // itself; the plain text path and trimming are then skipped.
        var block = text.GetChildren().gfqp(StringDecoder2.GetString(1580916829)) as StringValue5;
        if (block != null && block.dbuu() == StringDecoder2.GetString(1580375307))
        {
            PropertyParser2.ParseMarkup(block.dbuv(), context, contexts);
            return contexts;
        }

        var arg = text.GetChildren().gfqp(StringDecoder2.GetString(1580669769)) as TitledItem2;
        // A titled child supplies the text in place of the value string; a null result becomes
        // empty below so trimming and storing never see null.
        string contentString = arg != null ? arg.GetText() : text.GetValueString();
        contentString = contentString ?? string.Empty;
        if (normalizeText && !string.IsNullOrEmpty(contentString))
        {
            contentString = contentString.Trim();
        }

        // The plain path always yields exactly one settings entry, the given context holding the
        // text.
        context.Set(FormatKey.Content, (PropertyValue3)contentString);
        contexts.Add(context);

        return contexts;
    }

    /// <summary>
    /// Creates a layout element for the given bounds and angle.
    /// </summary>
    /// <param name="bounds">Bounds.</param>
    /// <param name="angle">Rotation angle.</param>
    /// <returns>The layout element.</returns>
    internal StyledElement3 CreateLayout(RectangleF bounds, float angle)
    {
        var rotatedBounds = new StyledElement3();
        this.textLayout.awtv(rotatedBounds, bounds.Location, bounds.Size, angle);
        return rotatedBounds;
    }

    /// <summary>
    /// Checks whether the children include both a <see cref="ChromaticityProfile"/> and an <see cref="XmlEntity"/>.
    /// </summary>
    /// <returns>True when both kinds are present.</returns>
    internal bool HasMixedChildren()
    {
        // Fewer than two children cannot hold both kinds, so the loop is skipped.
        if (GetChildren2() == null || GetChildren2().Length < 2)
        {
            return false;
        }

        bool hasProfile = false;
        bool hasEntity = false;
        var cnt = GetChildren2().Length;
        // The scan runs over all children without stopping early; the same child is never counted
        // as both kinds unless it is of both types.
        for (int i = 0; i < cnt; i++)
        {
            var item = GetChildren2()[i];
            if (item is ChromaticityProfile)
            {
                hasProfile = true;
            }

            if (item is XmlEntity)
            {
                hasEntity = true;
            }
        }

        return hasProfile && hasEntity;
    }

    /// <summary>
    /// Always enabled for this element.
    /// </summary>
    /// <returns>True.</returns>
    internal override bool __naddd2620ef723f227848bb32()
    {
        return true;
    }
}
