/*
 * Builds an archive-based document package from drawing calls. InitializeDocument creates the
 * archive, the writer and the body list once. RenderPage opens each page, and the Add methods turn
 * text, filled paths and images into shape descriptors. SaveDocument writes every part and then
 * the archive to the page element's content stream. Text boxes and path shapes go into a per-layer
 * container chosen by layerIndex, images go into currentGroup, and section properties are held
 * back until the next page on a later layer or FlushPendingState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class DocumentExporter : IDrawingContext
{
    /// <summary>
    /// Lookup tables owned by one exporter. slotsByKey holds text-box slots keyed by a Measurement4
    /// built from a Y position and the layer index. layersByIndex holds one item container per
    /// layer index, created on demand by GetLayerItems.
    /// </summary>
    private sealed class ShapeRegistry
    {
        public Dictionary<Measurement4, ShapeSlot> slotsByKey;

        public Dictionary<int, RenderItemContainer> layersByIndex;

        public ShapeRegistry()
        {
            layersByIndex = new Dictionary<int, RenderItemContainer>();
            slotsByKey = new Dictionary<Measurement4, ShapeSlot>();
        }
    }

    /// <summary>
    /// Holds the group that a text box's runs go into, and the X offset up to which that box counts
    /// as covering its row. GetOrCreateTextBox compares new points against this offset to decide
    /// whether to reuse the box.
    /// </summary>
    private sealed class ShapeSlot
    {
        private ComponentHost2 group;

        private float offsetX;

        public ComponentHost2 GetGroup()
        {
            return group;
        }

        public void SetGroup(ComponentHost2 value)
        {
            group = value;
        }

        public float GetOffsetX()
        {
            return offsetX;
        }

        public void SetOffsetX(float value)
        {
            offsetX = value;
        }
    }

    /// <summary>
    /// Body list of documentPart. It stays null until InitializeDocument runs, so RenderPage and
    /// FlushPendingState depend on that call happening first.
    /// </summary>
    private ElementList6 bodyElements;

    private ResourceProvider5 documentPart;

    private IDictionary<string, PackageEntry2> fontEntries;

    /// <summary>
    /// Page width less both side margins, in TagKind.Option14 units, set by RenderPage. Each text
    /// box subtracts its X from it to get the first value of its label.
    /// </summary>
    private double pageContentWidth;

    private readonly PageElement pageElement;

    private string pageId;

    private ShapeRegistry registry;

    /// <summary>
    /// Group for the page being rendered, created by RenderPage. AddImageShape adds to it, so
    /// images can only be added after a page has been opened.
    /// </summary>
    private ComponentHost2 currentGroup;

    /// <summary>
    /// lastX and lastY hold the position of the most recently created text box. GetLineOffset reads
    /// lastY.
    /// </summary>
    private float lastX;

    private float lastY;

    /// <summary>
    /// Section properties of the last rendered page, waiting to be appended by the next RenderPage
    /// (when layerIndex is above 1) or by FlushPendingState.
    /// </summary>
    private FilterSource sectionProperties;

    private PackageArchive archive;

    private PackageWriter writer;

    private IGraphicsContext graphics;

    private readonly ResourceProvider3 device;

    /// <summary>
    /// Starts at 1, and each text box consumes two ids: one for its descriptor name and one for its
    /// link. nextShapeId starts at 2, and each path, text box and image consumes one.
    /// </summary>
    private uint nextId = 1u;

    private uint nextShapeId = 2u;

    /// <summary>
    /// Starts at 1 and is raised only by AdvanceLayer. It selects the layer container and forms
    /// part of every text-box key.
    /// </summary>
    private int layerIndex = 1;

    public DocumentExporter(PageElement impl, IGraphicsFactory pageImpl, ResourceProvider3 device)
    {
        pageElement = impl;
        // The factory object is cast to IGraphicsContext here and cast back to IGraphicsFactory in
        // RenderPage. The cast throws InvalidCastException if the object does not implement
        // IGraphicsContext.
        graphics = (IGraphicsContext)(object)pageImpl;
        this.device = device;
        registry = new ShapeRegistry();
        fontEntries = new Dictionary<string, PackageEntry2>();
    }

    /// <summary>
    /// Always creates a new text box, even when one already exists at the same Y and layer. It then
    /// adds a styled text run followed by a line-break run.
    /// </summary>
    public void AddLabelShape(string txt, TextLayout6 text, PointF point, float width)
    {
        ComponentHost2 host = CreateTextBox(point, width, text);
        ReportField textRun = CreateTextRun(txt, text);
        ReportField lineBreak = CreateLineBreakRun();
        host.GetItems().Add(textRun);
        host.GetItems().Add(lineBreak);
    }

    public void AddFilledPath(string id, IPaint fill, IPaint stroke)
    {
        // The transform is read from the current element state before anything else. Entries 0 to
        // 3 of its GetDashes become the shape's token, and entries 4 and 5 become the username.
        IPathBuilder4 transform = pageElement.bgqm().Content();
        ProfileDescriptor2 descriptor = new ProfileDescriptor2();
        // Attributes start as false and are switched to true only when a stroke is actually
        // written below.
        descriptor.SetAttributes(new FlaggedComponent(false));
        ReportDocument document = new ReportDocument();
        descriptor.SetLabel(string.Format(Resources2.Culture, StringDecoder2.GetString(1580287483), 100, 100, nextShapeId));
        nextShapeId++;
        float lineWidth = pageElement.bgqm().Width();
        // A stroke is written only when stroke is non-null, the state's width is above zero and
        // the stroke supplies a color. Any other stroke kind is skipped without an error.
        if (stroke != null && lineWidth > 0f)
        {
            IColorProvider strokeColor = stroke as IColorProvider;
            if (strokeColor != null)
            {
                Color color = strokeColor.FillColor();
                document.SetTertiaryFlags(new FlaggedComponent(true));
                descriptor.SetAttributes(new FlaggedComponent(true));
                // The line width is divided by 0.75, so a width of 1.5 is written as 2.
                descriptor.SetPath(string.Format(Resources2.Culture, StringDecoder2.GetString(1580287420), lineWidth / 0.75f));
                ComponentInfo info = new ComponentInfo();
                info.SetNormalFlags(new FlaggedComponent(true));
                StartPoint start = ConversionHelpers.MapKind(pageElement.bgqm().Border());
                EndPoint end = ConversionHelpers.MapMode(pageElement.bgqm().Background());
                // Alpha is scaled to the range 0 to 1 and formatted with Resources2.Culture. For
                // example, A = 51 gives 0.2.
                info.SetName((color.A / 255f).ToString(Resources2.Culture));
                info.SetFirstValue(start);
                info.SetSecondValue(end);
                descriptor.SetContext(info);
                SetStrokeColor(descriptor, color);
            }
        }
        // Any non-null fill sets the secondary flag. A fill kind the switch does not handle still
        // sets the flag but adds no fill content.
        if (fill != null)
        {
            document.SetSecondaryFlags(new FlaggedComponent(true));
            switch (fill.Type)
            {
                case FillKind.Solid:
                    SetSolidFill(descriptor, (IColorProvider)(object)fill);
                    break;
                case FillKind.LinearGradient:
                    SetGradientFill(descriptor, (IBoundedElement)(object)fill);
                    break;
                // The texture's image is added as its own picture shape in currentGroup, while
                // this path descriptor only receives the picture host.
                case FillKind.Texture:
                    {
                        IRasterImage texture = (IRasterImage)(object)fill;
                        PathElement3 picture = new PathElement3();
                        picture.erek(Category.Option3);
                        descriptor.SetHost(picture);
                        byte[] array = texture.__necbf5daff9a843a08673119c();
                        RectangleF rectangleF;
                        // The texture's own bounds are used when set. Otherwise the image bytes
                        // are decoded only to measure width and height, and the bitmap is disposed
                        // straight afterwards.
                        if (texture.GetBounds() != RectangleF.Empty)
                        {
                            rectangleF = texture.GetBounds();
                        }
                        else
                        {
                            using (IBitmapContext bitmap = graphics.__nbb1d54927981b628e888187c(array))
                            {
                                rectangleF = new RectangleF(0f, 0f, (float)bitmap.GetWidth(), (float)bitmap.GetHeight());
                            }
                        }
                        OptionalContext context = new OptionalContext(texture);
                        // The bounds are mapped through the texture's transform before the picture
                        // is placed.
                        RectangleF bounds = GeometryHelper4.TransformBounds(rectangleF, texture.__na0ef88c7ca4db1dd46be65a3());
                        AddImageShape(array, ImageFormat3.Option4, bounds, context);
                        break;
                    }
            }
        }
        descriptor.SetCategory(StringDecoder2.GetString(1580287408));
        ConnectionOptions options = new ConnectionOptions();
        options.SetToken(FormatTransform(transform));
        options.SetParameters(new FlaggedComponent(true));
        options.SetEndpoint(StringDecoder2.GetString(1580287071));
        options.SetUsername(string.Format(Resources2.Culture, StringDecoder2.GetString(1580287087), transform.GetDashes()[4], transform.GetDashes()[5]));
        descriptor.SetTarget(options);
        document.SetTitle(id);
        document.SetPageSource(CapStyle2.Option3);
        document.SetPrimaryFlags(new FlaggedComponent(true));
        descriptor.SetParent(document);
        // Path shapes land in the current layer's container, not in currentGroup.
        GetLayerItems().GetItems().Add(descriptor);
    }

    /// <summary>
    /// Formats entries 0 to 3 of the matrix's GetDashes with Resources2.Culture. The last two
    /// format arguments are always 0, while AddFilledPath writes entries 4 and 5 separately.
    /// </summary>
    private string FormatTransform(IPathBuilder4 matrix)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(Resources2.Culture, StringDecoder2.GetString(1580287097), matrix.GetDashes()[0], matrix.GetDashes()[1], matrix.GetDashes()[2], matrix.GetDashes()[3], 0, 0);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Builds the same string as ToHexColor: a fixed prefix, then R, G and B, each formatted with
    /// one shared format string. Alpha is not part of the result.
    /// </summary>
    private void SetStrokeColor(ProfileDescriptor2 annotation, Color c)
    {
        string arg = string.Concat(StringDecoder2.GetString(1580711850), c.R.ToString(StringDecoder2.GetString(1580466581)), c.G.ToString(StringDecoder2.GetString(1580466581)), c.B.ToString(StringDecoder2.GetString(1580466581)));
        annotation.SetPrefix(arg);
    }

    private void SetSolidFill(ProfileDescriptor2 annotation, IColorProvider fill)
    {
        string text = ToHexColor(fill.FillColor());
        annotation.SetAlias(text);
    }

    private void SetGradientFill(ProfileDescriptor2 annotation, IBoundedElement fill)
    {
        PathElement3 gradient = BuildGradientPath(fill);
        annotation.SetHost(gradient);
    }

    /// <summary>
    /// The first stop gives the start color, the last stop gives the end color, and only the stops
    /// between them form the stop list. The angle is the fill's value minus 90, computed in
    /// decimal. The array needs at least one element, because an empty array throws at array[0].
    /// With one stop, both colors are that stop's color.
    /// </summary>
    public PathElement3 BuildGradientPath(IBoundedElement fill)
    {
        IColorSetting[] array = fill.__n8273b0a19d6294b37ad8c004();
        decimal angle = (decimal)fill.__ncce87b14b079762048a6dd53() - 90m;
        StringBuilder stringBuilder = new StringBuilder();
        // Walks indices 1 to Length-2 and puts a separator between stops but not after the last.
        // With four stops, stops 1 and 2 are formatted with one separator between them.
        for (int i = 1; i < array.Length - 1; i++)
        {
            IColorSetting stop = array[i];
            string val = FormatGradientStop(stop);
            if (i != array.Length - 2)
            {
                stringBuilder.Append(val + StringDecoder2.GetString(1580704150));
            }
            else
            {
                stringBuilder.Append(val);
            }
        }
        string text = ToHexColor(array[0].GetColor());
        string text2 = ToHexColor(Enumerable.Last<IColorSetting>(array).GetColor());
        PathElement3 gradient = new PathElement3();
        gradient.erek(Category.Option1);
        gradient.erem(text);
        gradient.ereo(text2);
        gradient.eres(new DecimalValueNode(angle));
        gradient.ereu(StringDecoder2.GetString(1580700873));
        gradient.erew(JoinStyle.Option4);
        PathElement3 result = gradient;
        // With two or fewer stops the loop added nothing, so no stop list is set.
        if (array.Length > 2)
        {
            result.ereq(stringBuilder.ToString());
        }
        return result;
    }

    /// <summary>
    /// The position is the stop's width times 100, rounded away from zero: 0.125 becomes 12.5 and
    /// then 13. A separator and the stop's color follow.
    /// </summary>
    private string FormatGradientStop(IColorSetting stop)
    {
        return Math.Round(stop.GetWidth() * 100f, MidpointRounding.AwayFromZero) + StringDecoder2.GetString(1580287007) + ToHexColor(stop.GetColor());
    }

    private static string ToHexColor(Color sRGB)
    {
        string arg = string.Concat(StringDecoder2.GetString(1580711850), sRGB.R.ToString(StringDecoder2.GetString(1580466581)), sRGB.G.ToString(StringDecoder2.GetString(1580466581)), sRGB.B.ToString(StringDecoder2.GetString(1580466581)));
        return arg;
    }

    /// <summary>
    /// Stores the bytes as a media part through writer and gets back the part's name. It then
    /// converts the rectangle through Length2 and adds the finished picture shape to currentGroup.
    /// InitializeDocument and RenderPage must both have run before this is called.
    /// </summary>
    public void AddImageShape(byte[] image, ImageFormat3 imageFormat, RectangleF rect, OptionalContext fill)
    {
        PageElement.ElementState gfx = pageElement.bgqm();
        ImageFormatter formatter = ConversionHelpers.MapCode(imageFormat);
        string name = writer.AddMediaPart(image, formatter);
        float width = rect.Width;
        float height = rect.Height;
        PointF location = rect.Location;
        float x = location.X;
        location = rect.Location;
        float y = location.Y;
        Length2 widthLength = new Length2(DecimalMode.Option25, width);
        Length2 heightLength = new Length2(DecimalMode.Option25, height);
        // The long casts truncate any fractional part of the converted sizes and positions.
        long shapeWidth = (long)widthLength.AsKilowattHours();
        long shapeHeight = (long)heightLength.AsKilowattHours();
        Length2 leftLength = new Length2(DecimalMode.Option25, x);
        Length2 topLength = new Length2(DecimalMode.Option25, y);
        long shapeLeft = (long)leftLength.AsKilowattHours();
        long shapeTop = (long)topLength.AsKilowattHours();
        FrameSpec frame = new FrameSpec(shapeWidth, shapeHeight, shapeLeft, shapeTop);
        ShapeSettings shape = CreateImageShape(name, frame, gfx, fill);
        ShapeWrapper wrapper = new ShapeWrapper();
        wrapper.exwx(shape);
        ReportField field = new ReportField();
        field.SetLayout(wrapper);
        currentGroup.GetItems().Add(field);
    }

    /// <summary>
    /// Builds the picture shape's nested settings. The frame is cut to the state's clip rectangle,
    /// the crop is written from the scale factors, and the image is linked by the media part name.
    /// </summary>
    private ShapeSettings CreateImageShape(string imageName, FrameSpec frame, PageElement.ElementState config, OptionalContext fill)
    {
        long width = frame.bwvp();
        long height = frame.bwvr();
        long left = frame.bwvt();
        long top = frame.bwvv();
        double scaleX = 1.0;
        double scaleY = 1.0;
        RectangleF? clip = config.GetClipRect();
        // With a clip rectangle, the frame becomes its intersection with the clip, and scaleX and
        // scaleY record the fraction kept on each axis. For example, width 1000 with an overlap of
        // 800 gives scaleX 0.8. With no overlap, Intersect yields an empty rectangle, so both
        // scales and the size become 0.
        if (clip.HasValue)
        {
            RectangleF value = clip.Value;
            uint clipWidth = ValueHelpers.ConvertToUInt(DecimalMode.Option25, value.Width, DecimalMode.Option23);
            uint clipHeight = ValueHelpers.ConvertToUInt(DecimalMode.Option25, value.Height, DecimalMode.Option23);
            uint clipLeft = ValueHelpers.ConvertToUInt(DecimalMode.Option25, value.Left, DecimalMode.Option23);
            uint clipTop = ValueHelpers.ConvertToUInt(DecimalMode.Option25, value.Top, DecimalMode.Option23);
            RectangleF rectangleF = new RectangleF(left, top, width, height);
            rectangleF.Intersect(new RectangleF(clipLeft, clipTop, clipWidth, clipHeight));
            scaleX = rectangleF.Width / width;
            scaleY = rectangleF.Height / height;
            width = (long)rectangleF.Width;
            height = (long)rectangleF.Height;
            left = (long)rectangleF.Left;
            top = (long)rectangleF.Top;
        }
        // CreateShapeSettings reads nextShapeId before this increment, so the shape receives the
        // current value.
        ShapeSettings shape = CreateShapeSettings();
        nextShapeId++;
        ReferencePair2 references = new ReferencePair2();
        references.SetStartRef(new NumericValue(0L));
        references.SetEndRef(new NumericValue(0L));
        LineStyle horizontal = new LineStyle();
        horizontal.bwvh(ShapeDirection.Option7);
        TextMetadata horizontalOffset = new TextMetadata();
        horizontalOffset.SetText(left.ToString());
        horizontal.bwvj(horizontalOffset);
        PropertyProvider vertical = new PropertyProvider();
        vertical.SetKind(Alignment2.Option6);
        TextMetadata verticalOffset = new TextMetadata();
        verticalOffset.SetText(top.ToString());
        vertical.SetSource(verticalOffset);
        MetadataBuilder extent = new MetadataBuilder();
        extent.SetPrimary(new NumericValue(width));
        extent.SetSecondary(new NumericValue(height));
        PropertyBag effectExtent = new PropertyBag();
        effectExtent.SetRegularFace(new NumericValue(0L));
        effectExtent.SetBoldFace(new NumericValue(0L));
        effectExtent.SetItalicFace(new NumericValue(0L));
        effectExtent.SetBoldItalicFace(new NumericValue(0L));
        GradientStyle gradientStyle = new GradientStyle();
        DescriptorProvider2 descriptorProvider = new DescriptorProvider2();
        descriptorProvider.SetSource(new CounterValue(2u));
        descriptorProvider.SetSourceText(StringDecoder2.GetString(1580286998));
        AnnotationResourceProvider annotationProvider = new AnnotationResourceProvider();
        ParamBinding binding = new ParamBinding();
        binding.SetOwner(new FlaggedComponent(true));
        annotationProvider.SetTarget(binding);
        AttributeProvider attributeProvider = new AttributeProvider();
        Variable variable = new Variable();
        variable.SetLabel(StringDecoder2.GetString(1580275156));
        ExportContext exportContext = new ExportContext();
        DualSlotNode slotNode = new DualSlotNode();
        FileSourceItem sourceItem = new FileSourceItem();
        sourceItem.SetTarget(new CounterValue(0u));
        sourceItem.SetLabel(StringDecoder2.GetString(1580287014));
        ControlDescriptor controlDescriptor = new ControlDescriptor();
        slotNode.SetPrimary(sourceItem);
        slotNode.SetSecondary(controlDescriptor);
        FieldSet fieldSet = new FieldSet();
        LinkedItem linkedItem = new LinkedItem();
        linkedItem.SetTitle(imageName);
        linkedItem.SetKind(LinkedItem.RunAlignment.Option2);
        ResourceSource resourceSource = new ResourceSource();
        MetadataProvider metadataProvider = new MetadataProvider();
        metadataProvider.SetResultType(new FlaggedComponent(false));
        PageTitleHolder titleHolder = new PageTitleHolder();
        titleHolder.SetTitle(StringDecoder2.GetString(1580287179));
        titleHolder.SetPayload(metadataProvider);
        resourceSource.SetSource(titleHolder);
        linkedItem.SetDetails(resourceSource);
        fieldSet.SetOwner(linkedItem);
        // Crop is written when either axis is cut by more than 1 percent. The crop is in units of
        // 1/100000. For example, a scale of 0.8 gives
        // 20000.
        if (Math.Abs(scaleX - 1.0) > 0.0099999997764825821 || Math.Abs(scaleY - 1.0) > 0.0099999997764825821)
        {
            double cropX = (1.0 - scaleX) * 100000.0;
            double cropY = (1.0 - scaleY) * 100000.0;
            ScaleValue2 scale = new ScaleValue2();
            // The X crop goes into the quaternary slot and the Y crop into the primary slot.
            scale.SetQuaternary(new NumberHolder((int)cropX));
            scale.SetPrimary(new NumberHolder((int)cropY));
            fieldSet.SetContext(scale);
        }
        // The two branches are exclusive. A set fill gets tile metadata whose mode comes from the
        // fill's context, and an unset fill gets a pattern with default spacing.
        if (!fill.IsSet())
        {
            ShapePattern pattern = new ShapePattern();
            Spacing spacing = new Spacing();
            pattern.gjvd(spacing);
            fieldSet.SetParent(pattern);
        }
        if (fill.IsSet())
        {
            PropertyBag6 tile = new PropertyBag6();
            tile.SetMode(ConversionHelpers.ToGradientSpread(fill.GetContext().__nf5b183d9e3a730728441535b()));
            tile.SetDescriptor(BorderSide.Option0);
            tile.SetOffset(new NumericValue(0L));
            tile.SetLength(new NumericValue(0L));
            fieldSet.SetMetadata(tile);
        }
        PairedValueProvider pairedProvider = new PairedValueProvider();
        ReportSection3 section = new ReportSection3();
        RangeInfoProvider rangeInfo = new RangeInfoProvider();
        rangeInfo.SetPrimaryRules(new NumericValue(0L));
        rangeInfo.SetSecondaryRules(new NumericValue(0L));
        GeometryPath geometryPath = new GeometryPath();
        geometryPath.erfa(new NumericValue(width));
        geometryPath.erfc(new NumericValue(height));
        section.SetHeaderPart(rangeInfo);
        section.SetBodyPart(geometryPath);
        ArgumentDescriptor argument = new ArgumentDescriptor();
        argument.SetArgumentKind(ArgumentDescriptor.ArgumentKind.Option0);
        EmptyNode4 emptyNode = new EmptyNode4();
        argument.SetValueSource(emptyNode);
        pairedProvider.SetFirst(section);
        pairedProvider.SetSecond(argument);
        exportContext.SetSource(slotNode);
        exportContext.SetTarget(fieldSet);
        exportContext.SetFallback(pairedProvider);
        variable.SetTarget(exportContext);
        attributeProvider.SetValueType(variable);
        shape.SetFillStyle(references);
        shape.SetLineStyle(horizontal);
        shape.SetBorderStyle(vertical);
        shape.SetShadowStyle(extent);
        shape.SetOutlineStyle(effectExtent);
        shape.SetGradientStyle(gradientStyle);
        shape.SetTextureStyle(descriptorProvider);
        shape.SetPatternStyle(annotationProvider);
        shape.SetImageStyle(attributeProvider);
        return shape;
    }

    /// <summary>
    /// Fills in fixed default flags and zero counters. The padding value takes the current
    /// nextShapeId without changing it.
    /// </summary>
    private ShapeSettings CreateShapeSettings()
    {
        ShapeSettings settings = new ShapeSettings();
        settings.SetWidthValue(new CounterValue(0u));
        settings.SetHeightValue(new CounterValue(0u));
        settings.SetOffsetValue(new CounterValue(0u));
        settings.SetMarginValue(new CounterValue(0u));
        settings.SetLeftEdge(new FlaggedComponent(false));
        settings.SetPaddingValue(new CounterValue(nextShapeId));
        settings.SetRightEdge(new FlaggedComponent(false));
        settings.SetTopEdge(new FlaggedComponent(false));
        settings.SetBottomEdge(new FlaggedComponent(true));
        settings.SetCenterEdge(new FlaggedComponent(true));
        settings.SetSubtitleText(StringDecoder2.GetString(1580287230));
        settings.SetTitleText(StringDecoder2.GetString(1580287119));
        return settings;
    }

    /// <summary>
    /// Opens a page in this order: compute the content width, build the page group around the
    /// current layer, emit the previous page's deferred section properties if due, begin the page,
    /// apply the margin offset, append the group, and defer this page's section properties.
    /// </summary>
    public void RenderPage(PageLayout2 page)
    {
        // Both side margins are subtracted only when both have a source. Otherwise the full page
        // width is used. For example, width 600 with margins 50 and 50 gives 500.
        if (page.GetMargins().GetQuaternary().GetSource() != null && page.GetMargins().GetSecondary().GetSource() != null)
        {
            pageContentWidth = page.GetPageSize().End().ConvertTo(TagKind.Option14) - page.GetMargins().GetQuaternary().GetSource().ConvertTo(TagKind.Option14) - page.GetMargins().GetSecondary().GetSource().ConvertTo(TagKind.Option14);
        }
        else
        {
            pageContentWidth = page.GetPageSize().End().ConvertTo(TagKind.Option14);
        }
        // Each page gets a fresh random 8-hex-digit label for its group.
        pageId = ValueHelpers.CreateRandomHex(8);
        // The layer container is placed inside the page group, so shapes added to this layer
        // afterwards still appear on this page.
        RenderItemContainer layerItems = GetLayerItems();
        ReportField layerField = new ReportField();
        layerField.GetItems().Add(layerItems);
        currentGroup = new ComponentHost2();
        currentGroup.SetLabel(pageId);
        currentGroup.GetItems().Add(layerField);
        // The previous page's section properties, preceded by a break host, are appended only if a
        // page was already rendered and layerIndex has passed 1. Without an AdvanceLayer call
        // between pages, neither is added.
        if (sectionProperties != null && layerIndex > 1)
        {
            ReportField breakField = new ReportField();
            RenderOptions8 options = new RenderOptions8();
            options.SetAlignment(RenderOptions8.TextAlignment.Option0);
            breakField.SetScope(options);
            ComponentHost2 breakHost = new ComponentHost2();
            breakHost.GetItems().Add(breakField);
            bodyElements.ckog(breakHost);
            ComponentHost2 sectionHost = new ComponentHost2();
            ChildContainer4 container = new ChildContainer4();
            container.SetChild31(sectionProperties);
            sectionHost.SetRoot(container);
            bodyElements.ckog(sectionHost);
        }
        pageElement.BeginPage();
        ProfileSet margins = page.GetMargins();
        float tx = (float)ValueHelpers.GetDoubleMetric(margins.GetQuaternary(), TagKind.Option14);
        float ty = (float)ValueHelpers.GetDoubleMetric(margins.GetPrimary(), TagKind.Option14);
        // Translates by the negative Quaternary and Primary margins. Margins of 72 and 36 give
        // offsets of -72 and -36.
        IPathBuilder4 val = ((IGraphicsFactory)graphics).SetMatrix(1f, 0f, 0f, 1f, -tx, -ty);
        pageElement.bgqm().__nabce061c864cc142180ba4b9(val);
        bodyElements.ckog(currentGroup);
        // This page's properties are kept rather than appended, so they come after the next page's
        // break or are written by FlushPendingState.
        StoreSectionProperties(page);
    }

    /// <summary>
    /// Builds the properties and appends them straight away, unlike StoreSectionProperties, which
    /// defers them.
    /// </summary>
    private void AppendSectionProperties(PageLayout2 page)
    {
        FilterSource properties = BuildSectionProperties(page);
        bodyElements.ckog(properties);
    }

    private void StoreSectionProperties(PageLayout2 page)
    {
        sectionProperties = BuildSectionProperties(page);
    }

    /// <summary>
    /// Page size is taken from End (width) and Start (height) in TagKind.Option10 units and
    /// converted to uint. The four margins are read as ints and placed into TextAttributes. The
    /// secondary and quaternary margins go through Convert.ToUInt32, which throws OverflowException
    /// for negative values.
    /// </summary>
    private FilterSource BuildSectionProperties(PageLayout2 page)
    {
        FilterSource properties = new FilterSource();
        LineSegment2 pageSize = page.GetPageSize();
        double width = pageSize.End().ConvertTo(TagKind.Option10);
        double height = pageSize.Start().ConvertTo(TagKind.Option10);
        ShapeNode2 sizeNode = new ShapeNode2();
        sizeNode.SetLeftEdge(new Coordinate2(ValueHelpers.ConvertToUInt(DecimalMode.Option13, width, DecimalMode.Option22)));
        sizeNode.SetRightEdge(new Coordinate2(ValueHelpers.ConvertToUInt(DecimalMode.Option13, height, DecimalMode.Option22)));
        properties.ejtz(sizeNode);
        ProfileSet margins = page.GetMargins();
        StateHandle tertiary = margins.GetTertiary();
        StateHandle quaternary = margins.GetQuaternary();
        StateHandle primary = margins.GetPrimary();
        StateHandle secondary = margins.GetSecondary();
        int primaryValue = ValueHelpers.GetIntMetric(primary, DecimalMode.Option22);
        int quaternaryValue = ValueHelpers.GetIntMetric(quaternary, DecimalMode.Option22);
        int secondaryValue = ValueHelpers.GetIntMetric(secondary, DecimalMode.Option22);
        int tertiaryValue = ValueHelpers.GetIntMetric(tertiary, DecimalMode.Option22);
        TextAttributes attributes = new TextAttributes();
        attributes.SetBorderColor(new IntegerValue7(primaryValue));
        attributes.SetBorderStyle(new Coordinate2(Convert.ToUInt32(secondaryValue)));
        attributes.SetFillColor(new IntegerValue7(tertiaryValue));
        attributes.SetDashPattern(new Coordinate2(Convert.ToUInt32(quaternaryValue)));
        attributes.SetLineCap(new Coordinate2(0u));
        attributes.SetLineJoin(new Coordinate2(0u));
        attributes.SetOpacity(new Coordinate2(0u));
        properties.ejub(attributes);
        return properties;
    }

    /// <summary>
    /// Moves later shapes to a new layer container and new text-box keys, and lets the next
    /// RenderPage emit the stored section properties.
    /// </summary>
    public void AdvanceLayer()
    {
        layerIndex++;
    }

    /// <summary>
    /// Only the first call creates the archive, writer, document part and body list; later calls
    /// change nothing.
    /// </summary>
    public void InitializeDocument(DomDocument document)
    {
        if (documentPart == null)
        {
            ModeSelector.GetInstance().SetMode(ModeSelector.ConfigKey.Option1);
            archive = new PackageArchive(device);
            writer = new PackageWriter(archive);
            documentPart = new ResourceProvider5();
            bodyElements = documentPart.GetDocumentState();
        }
    }

    /// <summary>
    /// Appends the stored section properties of the last page, so it belongs after the final
    /// RenderPage. The field is not cleared here, so a second call appends the same properties
    /// again.
    /// </summary>
    public void FlushPendingState()
    {
        if (sectionProperties != null)
        {
            bodyElements.ckog(sectionProperties);
        }
    }

    /// <summary>
    /// The theme part is written first, then the remaining parts, and finally the archive is
    /// written to the page element's content stream.
    /// </summary>
    public void SaveDocument()
    {
        writer.WriteThemePart(documentPart);
        WriteParts();
        WriteArchive(pageElement.GetContentStream());
    }

    private void WriteArchive(Stream stream)
    {
        FileTreeBuilder.BuildTree(archive, false);
        archive.OnReadStream(stream);
    }

    /// <summary>
    /// Writes the parts in a fixed order. The worksheet part with the collected entries is written
    /// only if at least one resource was loaded, and relationships are written last.
    /// </summary>
    private void WriteParts()
    {
        writer.WriteCustomXml();
        writer.WriteStylesPart();
        writer.WriteDatesPart();
        writer.WriteWorkbookPart();
        if (fontEntries.Keys.Count > 0)
        {
            ResourceList2 entries = new ResourceList2();
            foreach (PackageEntry2 value in fontEntries.Values)
            {
                entries.fhpr().Add(value);
            }
            writer.WriteWorksheet(entries);
        }
        writer.WriteRelationships();
    }

    /// <summary>
    /// Adds one entry per label; a label already present is skipped, so its bytes are read only
    /// once. The bytes come from the current element state's stream rather than from the resource
    /// argument, and that stream is disposed after reading.
    /// </summary>
    public void LoadImageResource(TextLayout6 resource)
    {
        if (!fontEntries.ContainsKey(resource.GetLabel()))
        {
            PackageEntry2 entry = new PackageEntry2();
            entry.SetPath(resource.GetLabel());
            ResourceItem item = new ResourceItem();
            using (Stream stream = pageElement.bgqm().Alignment().__n6e0c4cdfe1cce9aaa9bbcd5c())
            {
                byte[] array = ConversionHelpers.ReadAllBytes(stream);
                writer.GetOrCreatePart(entry.GetPath(), array, out string note, out string label);
                item.SetNote(note);
                item.SetLabel(label);
                entry.SetParent(item);
                fontEntries.Add(entry.GetPath(), entry);
            }
        }
    }

    private ReportField CreateTextRun(string text, TextLayout6 font)
    {
        // The run's style is built from the font, and the text goes into a TextRun7.
        DocumentStyle style = ConversionHelpers.BuildDocument(font);
        ReportField field = new ReportField();
        field.SetTarget(style);
        TextRun7 run = new TextRun7();
        run.gjva(text);
        field.SetLocation(run);
        return field;
    }

    private ReportField CreateLineBreakRun()
    {
        ReportField field = new ReportField();
        TextRun7 run = new TextRun7();
        run.gjva(StringDecoder2.GetString(1580706615));
        field.SetLocation(run);
        return field;
    }

    /// <summary>
    /// Creates a text box at the point and adds its descriptor to the current layer. It returns the
    /// group that receives the box's runs.
    /// </summary>
    private ComponentHost2 CreateTextBox(PointF point, float width, TextLayout6 font)
    {
        Measurement4 key = new Measurement4(point.Y, layerIndex);
        RenderItemContainer layerItems = GetLayerItems();
        lastX = point.X;
        float num = font.GetHeight();
        lastY = point.Y;
        ProfileDescriptor2 descriptor = new ProfileDescriptor2();
        descriptor.SetName(nextId.ToString());
        nextId++;
        // Remaining width from the box's X to the content edge. A content width of 500 and X of
        // 120 give 380.
        double num2 = pageContentWidth - (double)lastX;
        descriptor.SetLabel(string.Format(Resources2.Culture, StringDecoder2.GetString(1580287132), num2, num, lastX, key.GetScale(), nextShapeId));
        nextShapeId++;
        descriptor.SetPath(StringDecoder2.GetString(1580699386));
        layerItems.GetItems().Add(descriptor);
        LinkInfo3 link = new LinkInfo3();
        link.SetNameText(nextId.ToString());
        nextId++;
        link.SetAltText(StringDecoder2.GetString(1580287870));
        descriptor.SetSource(link);
        ValueProvider4 provider = new ValueProvider4();
        link.SetOwner(provider);
        ComponentHost2 host = new ComponentHost2();
        provider.SetHost(host);
        ShapeSlot slot = new ShapeSlot();
        slot.SetGroup(host);
        // The slot offset is the box's right edge minus 3. X = 10 and width = 90 give 97.
        slot.SetOffsetX(point.X + width - 3f);
        // The first box on a row keeps the slot. A later box at the same Y and layer is still
        // created but is not registered.
        if (!registry.slotsByKey.ContainsKey(key))
        {
            registry.slotsByKey.Add(key, slot);
        }
        return host;
    }

    /// <summary>
    /// Reuses the row's box when the new X lies right of the stored offset. With a stored offset of
    /// 97, X = 100 and width = 50, the box is reused and the offset becomes 147. With X = 50, the
    /// slot is removed and replaced by a new box.
    /// </summary>
    private ComponentHost2 GetOrCreateTextBox(PointF point, float width, TextLayout6 font)
    {
        Measurement4 key = new Measurement4(point.Y, layerIndex);
        if (registry.slotsByKey.ContainsKey(key))
        {
            if (registry.slotsByKey[key].GetOffsetX() < point.X)
            {
                registry.slotsByKey[key].SetOffsetX(point.X + width - 3f);
                return registry.slotsByKey[key].GetGroup();
            }
            registry.slotsByKey.Remove(key);
        }
        RenderItemContainer layerItems = GetLayerItems();
        lastX = point.X;
        float num = font.GetHeight();
        lastY = point.Y;
        ProfileDescriptor2 descriptor = new ProfileDescriptor2();
        descriptor.SetName(nextId.ToString());
        nextId++;
        double num2 = pageContentWidth - (double)lastX;
        descriptor.SetLabel(string.Format(Resources2.Culture, StringDecoder2.GetString(1580287132), num2, num, lastX, key.GetScale(), nextShapeId));
        nextShapeId++;
        descriptor.SetPath(StringDecoder2.GetString(1580699386));
        layerItems.GetItems().Add(descriptor);
        LinkInfo3 link = new LinkInfo3();
        link.SetNameText(nextId.ToString());
        nextId++;
        link.SetAltText(StringDecoder2.GetString(1580287870));
        descriptor.SetSource(link);
        ValueProvider4 provider = new ValueProvider4();
        link.SetOwner(provider);
        ComponentHost2 host = new ComponentHost2();
        provider.SetHost(host);
        ShapeSlot slot = new ShapeSlot();
        slot.SetGroup(host);
        slot.SetOffsetX(point.X + width - 3f);
        registry.slotsByKey.Add(key, slot);
        return host;
    }

    /// <summary>
    /// Returns 30 when Y is below 5. Otherwise it returns 3*Y - lastY: Y = 10 and lastY = 12 give
    /// 18.
    /// </summary>
    private float GetLineOffset(PointF point)
    {
        return (!(point.Y < 5f)) ? (3f * point.Y - lastY) : 30f;
    }

    /// <summary>
    /// Returns the current layer's container, creating and registering it the first time that layer
    /// is used.
    /// </summary>
    private RenderItemContainer GetLayerItems()
    {
        if (registry.layersByIndex.ContainsKey(layerIndex))
        {
            return registry.layersByIndex[layerIndex];
        }
        RenderItemContainer items = new RenderItemContainer();
        registry.layersByIndex.Add(layerIndex, items);
        return items;
    }
}
