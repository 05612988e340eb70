/*
 * Lays out and draws a bullet or checkbox marker next to a label inside a paragraph layout
 * element. Read and Clone build the marker from the nearest LabelShape ancestor, or else from the
 * parent container's display path. Its size comes from the bullet-size setting and may shrink to
 * fit the report item's line gap. SplitBounds divides the available rectangle into a label
 * rectangle and a square bullet rectangle according to the configured edge side. DrawImageAt then
 * places the marker at a given position, writes its shape and glyph resources, draws the outline
 * as a circle or square, and passes the marker and target to the writer.
 */
using System;
using System.Drawing;
using System.Xml;

internal sealed class BulletArea : ParagraphLayout4
{
    /// <summary>
    /// The marker is null until Read or Clone runs createMarker, and DrawImageAt skips all marker
    /// setup while it is null. It is a VisitorAcceptor2 when a LabelShape ancestor exists and a
    /// TextLabel otherwise.
    /// </summary>
    private Element2 marker;

    /// <summary>
    /// The walk starts with the given element itself, not its parent, and climbs until it meets a
    /// LabelShape; it returns null when the chain ends without finding one.
    /// </summary>
    private LabelShape findLabel(ElementBase8 start)
    {
        if (null == start)
            return null;
        LabelShape label = start as LabelShape;
        if (null != label)
            return label;
        return findLabel(start.GetParent());
    }

    internal override void Read(XmlContext context, XmlNode node)
    {
        base.Read(context, node);
        // createMarker runs only after the base read, because it queries this element's numeric
        // items to get the bullet size.
        createMarker();
    }

    protected override IGlyphMetrics BuildBoxConstraints(ContainerNode2 container, ConfigSection section)
    {
        // The base constraints are copied into a new BoxSize, which is then locked and made
        // proportional; the cast requires the base to return a BoxSize.
        BoxSize size = new BoxSize((BoxSize)base.BuildBoxConstraints(container, section));
        size.SetLocked(true);
        size.SetProportional(true);
        return size;
    }

    internal override SizeF MeasureWithBounds(ContainerNode2 container, IGlyphMetrics metrics)
    {
        // Reports a zero size whatever the container or metrics are.
        return SizeF.Empty;
    }

    internal override StyledElement3 CreateAltLayout(RectangleF bounds, float width)
    {
        return null;
    }

    private void createMarker()
    {
        LabelShape label = findLabel(GetParent());
        // The bullet shrinks only when the grandparent is a ReportItem whose line gap is positive
        // and smaller than the bullet, and it never drops below the gap. With a bullet of 12, a
        // gap of 8 gives max(10, 8) = 10 and a gap of 11 gives 11; a gap of 0, or of 12 or more,
        // leaves 12.
        float size = GetBulletSize();
        if (GetParent().GetParent() is ReportItem)
        {
            ReportItem item = (ReportItem)GetParent().GetParent();
            if (item.GetLineGap() > 0f)
            {
                if (item.GetLineGap() < size)
                    size = Math.Max(size - 2f, item.GetLineGap());
            }
        }

        if (label != null)
        {
            // Under a LabelShape the marker takes the label's display path. Its description is the
            // label's hash code as text, so every marker under the same label instance carries the
            // same description.
            marker = new VisitorAcceptor2(PointF.Empty, label.GetDisplayPath(), size);
            marker.SetDescription(label.GetHashCode().ToString());
            return;
        }

        // Without a LabelShape ancestor, the path is empty unless the parent container is a
        // ReportItem.
        ReportItem owner = GetParentContainer() as ReportItem;
        string path = string.Empty;
        if (owner != null)
            path = owner.GetDisplayPath();
        marker = new TextLabel(PointF.Empty, path, size);
    }

    public override object Clone()
    {
        BulletArea copy = (BulletArea)base.Clone();
        // Rebuilding the marker gives the copy a new marker object, built from the copy's own
        // parent chain, instead of keeping the original's.
        copy.createMarker();
        return copy;
    }

    internal override ConfigNode ParentNode()
    {
        return new BulletArea();
    }

    internal static string DefaultName()
    {
        return StringDecoder2.GetString(1581079388);
    }

    public float GetBulletSize()
    {
        // The numeric item is read again on every call and converted to float. It serves as both
        // the width and the height of the square bullet.
        return (float)FindItem(StringDecoder2.GetString(1580717151)).GetNumericValue();
    }

    internal override string GetTagName()
    {
        return DefaultName();
    }

    /// <summary>
    /// Returns true only when the item has a SelectionInfo child, has a non-null page, and that
    /// page equals the selection's first object. A null item, a missing selection or a null page
    /// all give false.
    /// </summary>
    internal bool ShouldDrawBullet(ReportItem item)
    {
        bool result = false;
        if (item == null)
            return result;
        SelectionInfo selection = item.FindChild(SelectionInfo.GetCategoryName()) as SelectionInfo;
        if (selection != null)
        {
            ValueElement page = item.GetPage();
            if (page != null)
            {
                if (page.IsEqualTo(selection.GetFirstObject()))
                    result = true;
            }
        }

        return result;
    }

    public override void DrawImageAt(StyledElement3 target, StyledElement3 parent, ContentWriter7 writer, PointF position, SizeF size)
    {
        ReportItem item = GetParentContainer() as ReportItem;
        bool isChecked = ShouldDrawBullet(item);
        if (marker != null)
        {
            marker.SetPosition(position);
            marker.SetContainer(target);
            TextLabel textLabel = marker as TextLabel;
            // Only a TextLabel marker takes its visibility from the selection check; a
            // VisitorAcceptor2 marker is left as it is.
            if (textLabel != null)
                textLabel.SetVisible4(isChecked);
            // The scale is read from a numeric item on the parent report item, not on this
            // element. The marker is then hidden whenever this element is locked.
            marker.SetScale((float)item.FindItem(StringDecoder2.GetString(1580455751)).GetNumericValue());
            marker.SetVisible2(!IsLocked());
            EnumNameParser.ShapeKind shape = (EnumNameParser.ShapeKind)FindItem(StringDecoder2.GetString(1580671371)).GetNumericValue();
            EnumNameParser.CheckboxGlyph glyph = (EnumNameParser.CheckboxGlyph)FindItem(StringDecoder2.GetString(1580375662)).GetNumericValue();
            // A square shape with no glyph is given a cross glyph, so the resources never record a
            // square with no glyph. Other shapes keep whatever glyph they have.
            if (shape == EnumNameParser.ShapeKind.Square)
            {
                if (glyph == EnumNameParser.CheckboxGlyph.None)
                    glyph = EnumNameParser.CheckboxGlyph.Cross;
            }

            // Shape and glyph are written back as formatted names, under the same keys they were
            // read from, before the marker is added as a clip element.
            marker.GetResources().SetValue(StringDecoder2.GetString(1580671371), EnumNameParser.FormatName(shape));
            marker.GetResources().SetValue(StringDecoder2.GetString(1580375662), EnumNameParser.FormatName(glyph));
            writer.AddClipElement(marker);
        }

        DrawingElement2 drawing = FindChild(DrawingElement2.GetTypeName()) as DrawingElement2;
        // The outline is drawn only when a DrawingElement2 child exists and its visibility is none
        // of Hidden, Inactive or Invisible.
        if (drawing != null
            && drawing.GetVisibility() != EnumNameParser.ElementVisibility.Hidden
            && drawing.GetVisibility() != EnumNameParser.ElementVisibility.Inactive
            && drawing.GetVisibility() != EnumNameParser.ElementVisibility.Invisible)
        {
            // Black is the default stroke colour. It is replaced by the VersionSetting value only
            // when that setting exists and its flag reads true.
            ColorValue9 color = ColorValue9.Black;
            SettingsReader2 settings = drawing.FindChild(SettingsReader2.GetCategoryName()) as SettingsReader2;
            if (settings != null)
            {
                VersionSetting setting = settings.FindChild(VersionSetting.DefaultName()) as VersionSetting;
                if (setting != null && setting.ReadFlag())
                    color = setting.ReadVersion();
            }

            // A round shape draws a circle inscribed in the bullet square: position (10, 20) with
            // size 8 gives centre (14, 24) and radius 4. Any other shape draws a square outline of
            // the bullet size at the position, with a 0.5 stroke.
            if ((EnumNameParser.ShapeKind)FindItem(StringDecoder2.GetString(1580671371)).GetNumericValue() == EnumNameParser.ShapeKind.Round)
            {
                DrawCircle(position.X + GetBulletSize() / 2f, position.Y + GetBulletSize() / 2f, GetBulletSize() / 2f, target, color, false);
            }
            else
            {
                GraphicsPath2 path = new GraphicsPath2(new StrokeStyle5(color, 0.5f));
                ClosedPath rectangle = new ClosedPath();
                path.AddChild(rectangle);
                rectangle.AddRectangle(new RectangleF(position, new SizeF(GetBulletSize(), GetBulletSize())));
                rectangle.SetClosed(true);
                target.AddChild(path);
            }
        }

        // Error-state reporting is skipped only when the writer is locked and the item's parent
        // LabelShape has a SchemaDescriptor whose secondary profile is Error. Otherwise the item's
        // own descriptor, which may be null, is reported together with the marker.
        bool hasError = false;
        if (writer.IsLocked())
        {
            LabelShape label = item.GetParent() as LabelShape;
            if (label != null)
            {
                SchemaDescriptor schema = label.FindChild(SchemaDescriptor.GetName11()) as SchemaDescriptor;
                if (schema != null && schema.LoadSecondaryProfile() == EnumNameParser.DiagnosticLevel.Error)
                    hasError = true;
            }
        }

        if (!hasError)
            ReportErrorState(item.FindChild(SchemaDescriptor.GetName11()) as SchemaDescriptor, marker);
        // The target is added as a state element on every path, even when there is no marker.
        writer.AddStateElement(target);
    }

    internal override string[] GetChildNames()
    {
        // Names the DrawingElement2, CharacterTable and MeasurementProvider children, in that
        // order.
        return new string[] { DrawingElement2.GetTypeName(), CharacterTable.GetTableName(), MeasurementProvider.GetTitle() };
    }

    /// <summary>
    /// The circle is built around the origin from four cubic Bezier segments, one per quadrant, and
    /// moved to the centre through the path's translation matrix. That way the control points
    /// depend only on the radius.
    /// </summary>
    internal static void DrawCircle(float centerX, float centerY, float radius, StyledElement3 target, ColorValue9 color, bool filled)
    {
        GraphicsPath2 path = new GraphicsPath2(new StrokeStyle5(color, 0.5f));
        path.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, centerX, centerY));
        ClosedPath circle = new ClosedPath();
        circle.SetClosed(true);
        path.AddChild(circle);

        // 0.55228 is the usual factor that lets a cubic Bezier approximate a quarter circle. A
        // radius of 4 puts each handle about 2.209 from its endpoint.
        float kappa = 0.55228f;
        float handle = radius * kappa;

        circle.AddChild(new PathShape3(new PointF(0f, radius), new PointF(handle, radius),
            new PointF(radius, handle), new PointF(radius, 0f)));
        circle.AddChild(new PathShape3(new PointF(radius, 0f), new PointF(radius, -handle),
            new PointF(handle, -radius), new PointF(0f, -radius)));
        circle.AddChild(new PathShape3(new PointF(0f, -radius), new PointF(-handle, -radius),
            new PointF(-radius, -handle), new PointF(-radius, 0f)));
        circle.AddChild(new PathShape3(new PointF(-radius, 0f), new PointF(-radius, handle),
            new PointF(-handle, radius), new PointF(0f, radius)));

        if (filled)
            path.SetStrokePaint(new SolidFillBrush(ColorValue9.Black));
        target.AddChild(path);
    }

    protected override RectangleF AlignVertically(RectangleF bounds, SettingsReader settings, RectangleF container)
    {
        // When the container is no taller than the bounds, the bounds come back unchanged instead
        // of being aligned.
        if (container.Height <= bounds.Height)
            return bounds;
        return base.AlignVertically(bounds, settings, container);
    }

    internal override RectangleF[] SplitBounds(RectangleF bounds, SizeF labelSize)
    {
        // Section, settings and margins are all looked up on the grandparent, and any of them may
        // be null. A null section places only the bullet, at the right edge, and leaves the label
        // rectangle empty.
        ConfigSection section = GetParent().GetParent().FindByTag(ConfigSection.DefaultName()) as ConfigSection;
        SettingsReader settings = GetParent().GetParent().FindByTag(SettingsReader.GetDisplayName()) as SettingsReader;
        MeasurementProvider margins = GetParent().GetParent().FindByTag(MeasurementProvider.GetTitle()) as MeasurementProvider;
        if (margins != null)
        {
            // Each margin trims one side: left by ReadMaximum, top by ReadTolerance, right by
            // ReadThreshold and bottom by ReadMinimum. Bounds (0, 0, 100, 40) with values 5, 2, 3
            // and 1 become (5, 2, 92, 37).
            bounds = new RectangleF(bounds.X + margins.ReadMaximum(), bounds.Y + margins.ReadTolerance(),
                bounds.Width - margins.ReadMaximum() - margins.ReadThreshold(),
                bounds.Height - margins.ReadTolerance() - margins.ReadMinimum());
        }

        RectangleF bulletRect = RectangleF.Empty;
        RectangleF labelRect = RectangleF.Empty;
        SizeF bulletSize = new SizeF(GetBulletSize(), GetBulletSize());
        if (section != null)
        {
            // In every case a section scale of -1 or 0 keeps the incoming label size. Any other
            // value overrides the label height for Top and Bottom, or the label width for Left,
            // Inline and Right.
            switch (section.GetLayout())
            {
                // Bottom puts the label at the bottom-left of the bounds and the bullet at the
                // top, aligned horizontally across the full width.
                case EnumNameParser.EdgeSide.Bottom:
                    if (!section.GetScale().Equals(-1f))
                    {
                        if (!section.GetScale().Equals(0f))
                            labelSize.Height = section.GetScale();
                    }

                    labelRect = new RectangleF(bounds.X, bounds.Bottom - labelSize.Height, labelSize.Width, labelSize.Height);
                    bulletRect = new RectangleF(bounds.X, bounds.Y, bulletSize.Width, bulletSize.Height);
                    bulletRect = AlignHorizontally(bulletRect, settings, bounds);
                    break;
                // For Left and Inline the label comes first and the bullet starts right after the
                // label width. With X 0, width 100 and a label width of 30, the bullet starts at
                // 30 and is aligned within the remaining 70.
                case EnumNameParser.EdgeSide.Left:
                case EnumNameParser.EdgeSide.Inline:
                    if (!section.GetScale().Equals(-1f))
                    {
                        if (!section.GetScale().Equals(0f))
                            labelSize.Width = section.GetScale();
                    }

                    labelRect = new RectangleF(bounds.X, bounds.Y, labelSize.Width, labelSize.Height);
                    bulletRect = new RectangleF(bounds.X + labelSize.Width, bounds.Y, bulletSize.Width, bulletSize.Height);
                    labelRect = AlignVertically(labelRect, settings, bounds);
                    bulletRect = AlignVertically(bulletRect, settings, bounds);
                    bulletRect = AlignHorizontally(bulletRect, settings,
                        new RectangleF(bulletRect.Location, new SizeF(bounds.Width - labelSize.Width, bulletRect.Height)));
                    break;
                case EnumNameParser.EdgeSide.Right:
                {
                    bool alignRight = false;
                    if (!section.GetScale().Equals(-1f))
                    {
                        if (!section.GetScale().Equals(0f))
                        {
                            // A scale below -1 sets the label width to its absolute value and
                            // places the label right after the bullet. Any other overriding scale
                            // pins the label to the right edge: -40 puts a width of 40 at X plus
                            // the bullet size, while 40 puts it at Right minus 40.
                            if (section.GetScale() < -1f)
                            {
                                labelSize.Width = Math.Abs(section.GetScale());
                            }
                            else
                            {
                                labelSize.Width = section.GetScale();
                                alignRight = true;
                            }
                        }
                    }

                    labelRect = new RectangleF(alignRight ? bounds.Right - labelSize.Width : bounds.X + GetBulletSize(), bounds.Y,
                        labelSize.Width, labelSize.Height);
                    bulletRect = new RectangleF(bounds.X, bounds.Y, bulletSize.Width, bulletSize.Height);
                    labelRect = AlignVertically(labelRect, settings, bounds);
                    bulletRect = AlignVertically(bulletRect, settings, bounds);
                    bulletRect = AlignHorizontally(bulletRect, settings,
                        new RectangleF(bounds.Location, new SizeF(bounds.Width - labelSize.Width, bulletRect.Height)));
                    break;
                }
                // Top puts the label at the top and the bullet directly below it, at Y plus the
                // label height, aligned horizontally across the bounds.
                case EnumNameParser.EdgeSide.Top:
                    if (!section.GetScale().Equals(-1f))
                    {
                        if (!section.GetScale().Equals(0f))
                            labelSize.Height = section.GetScale();
                    }

                    labelRect = new RectangleF(bounds.X, bounds.Y, labelSize.Width, labelSize.Height);
                    bulletRect = new RectangleF(bounds.X, bounds.Y + labelSize.Height, bulletSize.Width, bulletSize.Height);
                    bulletRect = AlignHorizontally(bulletRect, settings, bounds);
                    break;
            }
        }
        else
        {
            bulletRect = new RectangleF(bounds.Right - GetBulletSize(), bounds.Top, GetBulletSize(), GetBulletSize());
            bulletRect = AlignVertically(bulletRect, settings, bounds);
        }

        // The label rectangle comes first and the bullet second. An EdgeSide value not handled
        // above leaves both rectangles empty.
        return new RectangleF[] { labelRect, bulletRect };
    }
}
