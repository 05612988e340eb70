/*
 * Abstract base that measures, splits and decorates the area of a text element that sits two
 * levels below a container node. MeasureContent lays out trimmed text into mainLayout, and
 * MeasureWithBounds lays out untrimmed text into altLayout. CreateMainLayout and CreateAltLayout
 * render whatever the matching layout last produced, so a measure call must come before its render
 * call. BuildRunList turns a value element into formatting runs, either from markup or from plain
 * text checked against choice options. SplitBounds divides a rectangle into a caption part and a
 * remainder by edge side. Other helpers set alignment and error attributes, build fonts and read
 * the lock permission.
 */
using System.Drawing;
using System.Collections.Generic;

internal abstract class ParagraphLayout4 : ContainerNode2, IPathRenderer
{
    /// <summary>
    /// Filled by MeasureContent and drawn by CreateMainLayout. Its state carries over between those
    /// two calls.
    /// </summary>
    private TextLayout mainLayout = new TextLayout();

    /// <summary>
    /// Filled by MeasureWithBounds and drawn by CreateAltLayout.
    /// </summary>
    private TextLayout altLayout = new TextLayout();

    /// <summary>
    /// Updated only when BuildRunList runs with trim false, which is the MeasureWithBounds path.
    /// </summary>
    protected string lastDisplayedText = string.Empty;

    protected ParagraphLayout4()
    {
    }

    public abstract void DrawImageAt(StyledElement3 first, StyledElement3 second, ContentWriter7 writer, PointF location, SizeF size);

    /// <summary>
    /// Only X changes. Center shifts bounds.X by half the container width minus half the bounds
    /// width. For example, X 10 with container width 100 and bounds width 40 gives 10 + 50 - 20 =
    /// 40. Left snaps X to container.X, and Right sets X to container.Right minus the width.
    /// Justify, JustifyAll, Radix and a null settings reader return the bounds unchanged.
    /// </summary>
    protected RectangleF AlignHorizontally(RectangleF bounds, SettingsReader settings, RectangleF container)
    {
        if (settings == null)
        {
            return bounds;
        }

        switch (settings.GetWidgetSetting())
        {
            case EnumNameParser.TextAlignment.Center:
                return new RectangleF(bounds.X + container.Width / 2f - bounds.Width / 2f, bounds.Y, bounds.Width, bounds.Height);
            case EnumNameParser.TextAlignment.Left:
                return new RectangleF(container.X, bounds.Y, bounds.Width, bounds.Height);
            case EnumNameParser.TextAlignment.Right:
                return new RectangleF(container.Right - bounds.Width, bounds.Y, bounds.Width, bounds.Height);
            case EnumNameParser.TextAlignment.Justify:
            case EnumNameParser.TextAlignment.JustifyAll:
            case EnumNameParser.TextAlignment.Radix:
            default:
                return bounds;
        }
    }

    /// <summary>
    /// With no options, null text becomes empty. Empty text with options takes the unquoted pattern
    /// of the first option that matches a fixed key, or empty if none matches. Any other text goes
    /// through the FindMatchingItem and TryFormatText hooks, and the raw text is kept whenever a
    /// hook declines.
    /// </summary>
    private string ResolveDisplayText(string text, ChoiceFieldBase options)
    {
        if (options == null)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : text;
        }

        if (string.IsNullOrEmpty(text))
        {
            List<PatternTemplate> list = options.FindOptions((PatternTemplate item) => item.MatchesKey(StringDecoder2.GetString(1580709356)));
            return (list.Count <= 0) ? string.Empty : UnquotePattern(list[0]);
        }

        PatternTemplate template = FindMatchingItem(options);
        if (template == null)
        {
            return text;
        }

        if (!TryFormatText(text, template, out string formatted))
        {
            return text;
        }

        return formatted;
    }

    /// <summary>
    /// The base hook returns null, so ResolveDisplayText keeps the text unchanged unless a subclass
    /// overrides it.
    /// </summary>
    protected virtual PatternTemplate FindMatchingItem(ChoiceFieldBase options)
    {
        return null;
    }

    /// <summary>
    /// The base version leaves the result equal to the input and returns false.
    /// </summary>
    protected virtual bool TryFormatText(string text, PatternTemplate template, out string result)
    {
        string original = text;
        result = original;
        return false;
    }

    /// <summary>
    /// Trims the pattern and removes one pair of single quotes only when both ends have one. For
    /// example, "  'abc' " becomes "abc", "''" becomes empty, and a lone "'" is returned as it is.
    /// </summary>
    private static string UnquotePattern(PatternTemplate template)
    {
        string text = template.GetPattern();
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        text = text.Trim();
        if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
        {
            return text.Substring(1, text.Length - 2);
        }

        return text;
    }

    /// <summary>
    /// The settings map passed in is changed and returned in the list. With markup of the expected
    /// kind, the parser adds runs based on it. Otherwise a single run holds the resolved plain
    /// text.
    /// </summary>
    internal virtual List<SettingsMap> BuildRunList(SettingsMap settings, ValueElement element, bool trim)
    {
        List<SettingsMap> list = new List<SettingsMap>();
        StringValue5 markup = element.GetChildren().FindFirst(StringDecoder2.GetString(1580916829)) as StringValue5;
        if (markup != null && markup.GetKind() == StringDecoder2.GetString(1580375307))
        {
            PropertyParser2.ParseMarkup(markup.GetValue(), settings, list);
        }
        else
        {
            // Choice options are searched on the grandparent container, not on the element.
            ChoiceFieldBase options = GetParentContainer().SelectFirst(StringDecoder2.GetString(1580916816)) as ChoiceFieldBase;
            TitledItem2 titled = element.GetChildren().FindFirst(StringDecoder2.GetString(1580669769)) as TitledItem2;
            // Text from a titled child takes priority over the element's own value string.
            string text = titled != null ? titled.GetText() : element.GetValueString();
            if (trim && !string.IsNullOrEmpty(text))
            {
                text = text.Trim();
            }

            text = ResolveDisplayText(text, options);
            if (!trim)
            {
                lastDisplayedText = text;
            }

            settings.Set(FormatKey.Text, (PropertyValue3)text);
            list.Add(settings);
        }

        return list;
    }

    /// <summary>
    /// Starts from the container's advance width and line gap. For Left or Right, a scale of -1
    /// means no override. A scale of 0 or below -1 narrows the width by 10 plus the settings' top
    /// margin: width 200 with margin 4 gives 186. Any other scale becomes the width itself. In both
    /// non-default cases the proportional flag is set, which MeasureContent reads as a fixed width.
    /// For Top or Bottom, any scale other than -1 becomes the height and sets the locked flag,
    /// which means a fixed height. Other sides keep the container size with both flags false.
    /// </summary>
    protected virtual IGlyphMetrics BuildBoxConstraints(ContainerNode2 container, ConfigSection section)
    {
        SizeF sizeF = new SizeF(((IGlyphMetrics)container).GetAdvanceWidth(), ((IGlyphMetrics)container).GetLineGap());
        bool width = false;
        bool size = false;
        switch (section.GetLayout())
        {
            case EnumNameParser.EdgeSide.Left:
            case EnumNameParser.EdgeSide.Right:
                if (!section.GetScale().Equals(-1f))
                {
                    if (section.GetScale().Equals(0f) || section.GetScale() < -1f)
                    {
                        float num = 0f;
                        SettingsReader settings = section.FindChild(SettingsReader.GetDisplayName()) as SettingsReader;
                        if (settings != null)
                        {
                            num = settings.GetTopMargin();
                        }

                        sizeF = new SizeF(sizeF.Width - 10f - num, sizeF.Height);
                    }
                    else
                    {
                        sizeF = new SizeF(section.GetScale(), sizeF.Height);
                    }

                    size = true;
                }

                break;
            case EnumNameParser.EdgeSide.Top:
            case EnumNameParser.EdgeSide.Bottom:
                if (!section.GetScale().Equals(-1f))
                {
                    sizeF = new SizeF(sizeF.Width, section.GetScale());
                    width = true;
                }

                break;
        }

        BoxSize box = new BoxSize(sizeF);
        box.SetLocked(width);
        box.SetProportional(size);
        return box;
    }

    /// <summary>
    /// The value is handed to the session's SetEnabled in MeasureContent; subclasses can override
    /// it to turn that off.
    /// </summary>
    protected virtual bool AllowWrapping()
    {
        return true;
    }

    /// <summary>
    /// Returns an empty size, with metrics left null, when there is no config section or no value
    /// element in it. The settings record comes from the section first and then from the container.
    /// </summary>
    internal virtual SizeF MeasureContent(ContainerNode2 container, out IGlyphMetrics metrics)
    {
        metrics = null;
        ConfigSection section = container.FindChild(ConfigSection.DefaultName()) as ConfigSection;
        if (section == null)
        {
            return SizeF.Empty;
        }

        ValueElement element = section.FindChild(ValueElement.GetTypeKey()) as ValueElement;
        if (element == null)
        {
            return SizeF.Empty;
        }

        SessionState2 state = new SessionState2(container);
        state.SetDisplay(section.FindChild(MeasurementProvider.GetTitle()) as MeasurementProvider);
        state.SetSettings(section.FindChild(SettingsReader.GetDisplayName()) as SettingsReader);
        SettingsRecord2 record = section.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2;
        if (record == null)
        {
            record = container.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2;
        }

        SettingsMap map = new SettingsMap(record);
        if (state.GetSettings() != null)
        {
            // The vertical alignment is copied into the run settings only when a settings reader
            // exists.
            map.Set(FormatKey.VerticalAlignment, (PropertyValue3)state.GetSettings().GetFrameSetting());
        }

        VersionSetting version = section.SelectFirst(StringDecoder2.GetString(1580916860)) as VersionSetting;
        if (version != null)
        {
            state.SetOptions(version.ReadVersion());
        }

        // The out metrics receive the same box constraints that the session uses, so callers can
        // reuse them in MeasureWithBounds.
        state.SetBridge(metrics = BuildBoxConstraints(container, section));
        if (section.GetLayout() == EnumNameParser.EdgeSide.Top || section.GetLayout() == EnumNameParser.EdgeSide.Bottom)
        {
            // Top and bottom layouts with an explicit scale also pass that scale to the runs as
            // their height.
            if (section.GetScale() != -1f)
            {
                map.Set(FormatKey.Height, (PropertyValue3)section.GetScale());
            }
        }

        state.SetEnabled(AllowWrapping());
        state.SetLocked(false);
        // Runs are built with trim true, so lastDisplayedText is not touched here.
        SizeF result = mainLayout.Layout(BuildRunList(map, element, true), state);
        BoxSize box = metrics as BoxSize;
        // Fixed box sides replace the measured ones. For example, a Left layout with scale 120
        // measures 120 wide whatever the text length.
        if (box != null)
        {
            if (box.GetProportional())
            {
                result.Width = box.GetAdvanceWidth();
            }

            if (box.GetLocked())
            {
                result.Height = box.GetLineGap();
            }
        }

        return result;
    }

    /// <summary>
    /// Unlike MeasureContent, this reads the value element and settings directly from the
    /// container. It lays out untrimmed text with the session disabled and locked, and the given
    /// metrics act as the secondary bridge.
    /// </summary>
    internal virtual SizeF MeasureWithBounds(ContainerNode2 container, IGlyphMetrics metrics)
    {
        ValueElement element = container.FindChild(ValueElement.GetTypeKey()) as ValueElement;
        if (element == null)
        {
            return SizeF.Empty;
        }

        SessionState2 state = new SessionState2(container);
        state.SetSecondaryBridge(metrics);
        VersionSetting version = container.SelectFirst(StringDecoder2.GetString(1580916860)) as VersionSetting;
        if (version != null)
        {
            state.SetOptions(version.ReadVersion());
        }

        SettingsMap map = new SettingsMap(container.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2);
        state.SetEnabled(false);
        state.SetLocked(true);
        // This child is looked up on this node, not on the container.
        VersionReader versionReader = FindChild(VersionReader.GetDisplayName()) as VersionReader;
        if (versionReader != null)
        {
            state.SetRetryCount(versionReader.GetVersion());
        }

        // A text box with mixed children is laid out together with its own child items, and any
        // other container gets a plain run layout. Both paths refresh lastDisplayedText.
        SizeF result = ((!(container is TextBoxShape textBox) || !textBox.HasMixedChildren()) ? altLayout.Layout(BuildRunList(map, element, false), state) : altLayout.LayoutItems(BuildRunList(map, element, false), state, textBox.GetChildren2()));
        return result;
    }

    /// <summary>
    /// Renders mainLayout as it was left by the last MeasureContent call, at the given location and
    /// size.
    /// </summary>
    internal virtual StyledElement3 CreateMainLayout(RectangleF bounds, float scale)
    {
        StyledElement3 element = new StyledElement3();
        mainLayout.Render(element, bounds.Location, bounds.Size, scale);
        return element;
    }

    /// <summary>
    /// Renders altLayout as it was left by the last MeasureWithBounds call.
    /// </summary>
    internal virtual StyledElement3 CreateAltLayout(RectangleF bounds, float scale)
    {
        StyledElement3 element = new StyledElement3();
        altLayout.Render(element, bounds.Location, bounds.Size, scale);
        return element;
    }

    protected void ReportErrorState(SchemaDescriptor descriptor, Element2 element)
    {
        // Does nothing when either argument is null.
        if (descriptor == null || element == null)
        {
            return;
        }

        ReportItem item = descriptor.GetParent() as ReportItem;
        // The condition holds unless the descriptor's parent is a ReportItem whose title differs
        // from a fixed string.
        bool flag = true;
        if (item != null)
        {
            flag = item.GetTitle() == StringDecoder2.GetString(1580916743);
        }

        // The non-short-circuit & means LoadSecondaryProfile is called even when the title check
        // failed.
        if (descriptor.LoadSecondaryProfile() == EnumNameParser.DiagnosticLevel.Error & flag)
        {
            element.GetResources().SetAttribute(StringDecoder2.GetString(1580916762), StringDecoder2.GetString(1580726572));
        }
    }

    protected void ReportHorizontalAlignment(SettingsReader settings, Element2 element)
    {
        if (settings == null)
        {
            return;
        }

        // Each of the six alignments writes its own value under one attribute key, and any other
        // value writes nothing.
        switch (settings.GetWidgetSetting())
        {
            case EnumNameParser.TextAlignment.Center:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165070), StringDecoder2.GetString(1580718322));
                break;
            case EnumNameParser.TextAlignment.Left:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165070), StringDecoder2.GetString(1580725851));
                break;
            case EnumNameParser.TextAlignment.Right:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165070), StringDecoder2.GetString(1580719903));
                break;
            case EnumNameParser.TextAlignment.Justify:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165070), StringDecoder2.GetString(1580700866));
                break;
            case EnumNameParser.TextAlignment.JustifyAll:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165070), StringDecoder2.GetString(1581165084));
                break;
            case EnumNameParser.TextAlignment.Radix:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165070), StringDecoder2.GetString(1581165103));
                break;
        }
    }

    protected void ReportVerticalAlignment(SettingsReader settings, Element2 element)
    {
        if (settings == null)
        {
            return;
        }

        // Only Bottom, Middle and Top write the vertical attribute, and other values leave the
        // element unchanged.
        switch (settings.GetFrameSetting())
        {
            case EnumNameParser.VerticalAlignment2.Bottom:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165091), StringDecoder2.GetString(1580719880));
                break;
            case EnumNameParser.VerticalAlignment2.Middle:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165091), StringDecoder2.GetString(1580691475));
                break;
            case EnumNameParser.VerticalAlignment2.Top:
                element.GetResources().SetAttribute(StringDecoder2.GetString(1581165091), StringDecoder2.GetString(1580697898));
                break;
        }
    }

    /// <summary>
    /// Returns the grandparent, or null when it is not a ContainerNode2.
    /// </summary>
    protected ContainerNode2 GetParentContainer()
    {
        return GetParent().GetParent() as ContainerNode2;
    }

    /// <summary>
    /// An outline is drawn only when the parent container is a ReportItem and this node has a
    /// drawing child. The outline goes into a new element added to the writer. With inflate, the
    /// rectangle shrinks by 0.5 on every side, so (0,0,100,20) becomes (0.5,0.5,99,19).
    /// </summary>
    protected RectangleF GetOutlineBounds(ContentWriter7 writer, PointF location, SizeF size, float scale, bool inflate)
    {
        if (GetParentContainer() is ReportItem)
        {
            RectangleF rectangleF = new RectangleF(location, size);
            DrawingElement2 drawing = FindChild(DrawingElement2.GetTypeName()) as DrawingElement2;
            if (drawing != null)
            {
                StyledElement3 element = new StyledElement3();
                drawing.Draw(element, rectangleF.Location, rectangleF.Size, scale, ColorMode2.Outline, false);
                writer.AddStateElement(element);
                if (inflate)
                {
                    rectangleF.Inflate(-0.5f, -0.5f);
                }
            }

            return rectangleF;
        }

        return new RectangleF(location, size);
    }

    /// <summary>
    /// Builds FontStyle flags from the settings record: Italic for the italic mode, Bold for bold
    /// weight, Underline when the page count setting is 1, and Strikeout when the column setting is
    /// 1. Italic with bold gives Italic|Bold. Without a record, a fixed family at size 10 with
    /// regular style is loaded.
    /// </summary>
    internal TextFont CreateStyledFont(string text)
    {
        ContainerNode2 container = GetParentContainer();
        SettingsRecord2 record = container.FindChild(SettingsRecord2.GetSettingsKey()) as SettingsRecord2;
        if (record != null)
        {
            FontStyle fontStyle = FontStyle.Regular;
            if (record.GetModeSetting() == EnumNameParser.FontStyle2.Italic)
            {
                fontStyle |= FontStyle.Italic;
            }

            if (record.GetKindSetting() == EnumNameParser.FontWeight.Bold)
            {
                fontStyle |= FontStyle.Bold;
            }

            if (record.GetPageCountSetting() == 1)
            {
                fontStyle |= FontStyle.Underline;
            }

            if (record.GetColumnSetting() == 1)
            {
                fontStyle |= FontStyle.Strikeout;
            }

            return FontLoader.LoadFont(container.GetEnclosingContainer().GetFontContext(), record.GetStringSetting(), record.GetFloatSetting(), fontStyle, text);
        }

        return FontLoader.LoadFont(container.GetEnclosingContainer().GetFontContext(), StringDecoder2.GetString(1580728209), 10f, FontStyle.Regular, text);
    }

    /// <summary>
    /// Reads the permission of an item found on the parent container by a fixed key. ReadOnly,
    /// NonInteractive and Protected count as locked, and every other value does not.
    /// </summary>
    protected bool IsLocked()
    {
        return (EnumNameParser.DocumentPermission)GetParentContainer().FindItem(StringDecoder2.GetString(1580226314)).GetPermission() switch
        {
            EnumNameParser.DocumentPermission.ReadOnly => true,
            EnumNameParser.DocumentPermission.NonInteractive => true,
            EnumNameParser.DocumentPermission.Protected => true,
            _ => false,
        };
    }

    /// <summary>
    /// Only Y changes. Bottom puts the box at the container's bottom edge, and Top at container.Y.
    /// Middle uses bounds.Y plus half the container height minus half the box height, so Y 0 with
    /// container height 50 and box height 10 gives 20.
    /// </summary>
    protected virtual RectangleF AlignVertically(RectangleF bounds, SettingsReader settings, RectangleF container)
    {
        if (settings == null)
        {
            return bounds;
        }

        switch (settings.GetFrameSetting())
        {
            case EnumNameParser.VerticalAlignment2.Bottom:
                return new RectangleF(bounds.X, container.Bottom - bounds.Height, bounds.Width, bounds.Height);
            case EnumNameParser.VerticalAlignment2.Middle:
                return new RectangleF(bounds.X, bounds.Y + container.Height / 2f - bounds.Height / 2f, bounds.Width, bounds.Height);
            case EnumNameParser.VerticalAlignment2.Top:
                return new RectangleF(bounds.X, container.Y, bounds.Width, bounds.Height);
            default:
                return bounds;
        }
    }

    /// <summary>
    /// Returns { caption bounds, remaining bounds }. Margins from the grandparent's measurement
    /// provider first shrink the bounds: the left edge by ReadMaximum, the top by ReadTolerance,
    /// the right by ReadThreshold and the bottom by ReadMinimum.
    /// </summary>
    internal virtual RectangleF[] SplitBounds(RectangleF bounds, SizeF captionSize)
    {
        ConfigSection section = GetParent().GetParent().FindByTag(ConfigSection.DefaultName()) as ConfigSection;
        SettingsReader settings = null;
        if (section != null)
        {
            settings = section.FindByTag(SettingsReader.GetDisplayName()) as SettingsReader;
        }

        MeasurementProvider provider = GetParent().GetParent().FindByTag(MeasurementProvider.GetTitle()) as MeasurementProvider;
        if (provider != null)
        {
            bounds = new RectangleF(bounds.X + provider.ReadMaximum(), bounds.Y + provider.ReadTolerance(), bounds.Width - provider.ReadMaximum() - provider.ReadThreshold(), bounds.Height - provider.ReadTolerance() - provider.ReadMinimum());
        }

        RectangleF result = RectangleF.Empty;
        RectangleF captionBounds = RectangleF.Empty;
        // A scale other than -1 or 0 replaces the caption height for Top and Bottom and the
        // caption width for Left, Inline and Right. For example, bounds (0,0,200,40) with Left,
        // scale 60 and a 50x12 caption give caption (0,0,60,12) and remainder (60,0,140,40). The
        // caption is then aligned vertically.
        if (section != null)
        {
            switch (section.GetLayout())
            {
                case EnumNameParser.EdgeSide.Bottom:
                    {
                        if (!section.GetScale().Equals(-1f) && !section.GetScale().Equals(0f))
                        {
                            captionSize.Height = section.GetScale();
                        }

                        // The caption keeps its own width rather than the full width, so
                        // AlignHorizontally can move it within the inset bounds.
                        captionBounds = new RectangleF(bounds.X, bounds.Bottom - captionSize.Height, captionSize.Width, captionSize.Height);
                        result = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height - captionSize.Height);
                        captionBounds = AlignHorizontally(captionBounds, settings, bounds);
                        break;
                    }
                case EnumNameParser.EdgeSide.Left:
                case EnumNameParser.EdgeSide.Inline:
                    {
                        if (!section.GetScale().Equals(-1f) && !section.GetScale().Equals(0f))
                        {
                            captionSize.Width = section.GetScale();
                        }

                        captionBounds = new RectangleF(bounds.X, bounds.Y, captionSize.Width, captionSize.Height);
                        result = new RectangleF(bounds.X + captionSize.Width, bounds.Y, bounds.Width - captionSize.Width, bounds.Height);
                        captionBounds = AlignVertically(captionBounds, settings, bounds);
                        break;
                    }
                case EnumNameParser.EdgeSide.Right:
                    {
                        if (!section.GetScale().Equals(-1f) && !section.GetScale().Equals(0f))
                        {
                            captionSize.Width = section.GetScale();
                        }

                        captionBounds = new RectangleF(bounds.Right - captionSize.Width, bounds.Y, captionSize.Width, captionSize.Height);
                        result = new RectangleF(bounds.X, bounds.Y, bounds.Width - captionSize.Width, bounds.Height);
                        captionBounds = AlignVertically(captionBounds, settings, bounds);
                        break;
                    }
                case EnumNameParser.EdgeSide.Top:
                    {
                        if (!section.GetScale().Equals(-1f) && !section.GetScale().Equals(0f))
                        {
                            captionSize.Height = section.GetScale();
                        }

                        captionBounds = new RectangleF(bounds.X, bounds.Y, captionSize.Width, captionSize.Height);
                        result = new RectangleF(bounds.X, bounds.Y + captionSize.Height, bounds.Width, bounds.Height - captionSize.Height);
                        captionBounds = AlignHorizontally(captionBounds, settings, bounds);
                        break;
                    }
            }
        }
        else
        {
            // With no section there is no caption: the first array entry stays RectangleF.Empty
            // and the second gets the inset bounds. A section with any other layout value leaves
            // both entries empty.
            result = bounds;
        }

        return new RectangleF[2]
        {
            captionBounds,
            result
        };
    }
}
