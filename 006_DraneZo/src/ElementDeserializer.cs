/*
 * Turns XML elements into evaluator objects. CreateNode records the cursor in a field and picks a
 * builder by the element's local name, returning null when no name matches. Each builder reads the
 * element's attributes first, with a fixed default for each, and then loops with FindElement over
 * child elements, keeping the ones it knows and skipping the rest. Every private reader works on
 * that shared cursor, so they only make sense during a CreateNode call. Nested assets and child
 * nodes go to an IAssetResolver and an IChildDeserializer, which are created on first use unless
 * set beforehand.
 */
using System.Drawing.Drawing2D;

internal sealed class ElementDeserializer : IXmlNodeFactory {
    /// <summary>
    /// Resolver for nested asset elements; it stays null until GetReader creates an ItemParser or
    /// SetReader supplies one.
    /// </summary>
    private IAssetResolver reader;
    /// <summary>
    /// Reader for content-entry children; it stays null until GetChildReader creates an
    /// ElementFactory13 or SetChildReader supplies one.
    /// </summary>
    private IChildDeserializer childReader;
    /// <summary>
    /// Cursor shared by every private reader; only CreateNode assigns it, so a reader called before
    /// CreateNode finds it null.
    /// </summary>
    private XmlCursor cursor;
    public EvaluatorBase CreateNode(XmlCursor source) {
        // The cursor is stored before any builder runs, because none of them takes it as a
        // parameter.
        cursor = source;
        string name = source.GetLocalName();
        if (name == StringDecoder2.GetString(1580274837)) {
            return ReadImageRenderer();
        }
        if (name == StringDecoder2.GetString(1580863462)) {
            return ReadGradientFill();
        }
        if (name == StringDecoder2.GetString(1580863479)) {
            return CreatePassThroughFilter();
        }
        if (name == StringDecoder2.GetString(1580863365)) {
            return CreatePassThroughNode();
        }
        if (name == StringDecoder2.GetString(1580863384)) {
            return ReadHatchBrush();
        }
        if (name == StringDecoder2.GetString(1580863401)) {
            return ReadDelegatingStyle();
        }
        // An element whose local name matches none of the six decoded names yields null and the
        // cursor is left where it is, so callers must handle a null node.
        return null;
    }
    private DelegatingStyle ReadDelegatingStyle() {
        DelegatingStyle style = new DelegatingStyle();
        // The resolver receives the cursor while it sits on this element and builds the wrapped
        // inner value from it.
        style.SetInner(GetReader().ResolveAsset(cursor));
        return style;
    }
    private HatchBrushAdapter ReadHatchBrush() {
        HatchBrushAdapter brush = new HatchBrushAdapter();
        // The hatch style is an attribute, so it is read before the child loop moves the cursor
        // away from the element.
        brush.SetHatchStyle(ReadHatchStyle());
        // Each child the cursor reaches is matched against two names; the first becomes the
        // foreground and the second the background, both built by the asset resolver. Any other
        // child is skipped so the loop can move past it.
        while (cursor.FindElement(StringDecoder2.GetString(1580863401))) {
            string name = cursor.GetLocalName();
            if (name == StringDecoder2.GetString(1580863417)) {
                brush.SetForegroundBrush(GetReader().ResolveAsset(cursor));
            } else if (name == StringDecoder2.GetString(1580863053)) {
                brush.SetBackgroundBrush(GetReader().ResolveAsset(cursor));
            } else {
                // Without this skip an unknown child would not be consumed and the loop could not
                // continue past it.
                cursor.SkipElement();
            }
        }
        return brush;
    }
    /// <summary>
    /// Both pass-through builders read nothing from the cursor and return a fresh object.
    /// </summary>
    private static PassThroughNode CreatePassThroughNode() {
        return new PassThroughNode();
    }
    private static PassThroughFilter3 CreatePassThroughFilter() {
        return new PassThroughFilter3();
    }
    private GradientFill3 ReadGradientFill() {
        GradientFill3 fill = new GradientFill3();
        // The extend-mode attribute feeds SetTransform; like the boolean below it, it is read
        // before any child element.
        fill.SetTransform(ReadExtendMode());
        // The same decoded attribute name is read as the rotated flag in ReadImageRenderer. A
        // missing attribute gives false.
        fill.SetAbsolute(cursor.GetAttributeBool(StringDecoder2.GetString(1580863041), false));
        while (cursor.FindElement(StringDecoder2.GetString(1580863462))) {
            string name = cursor.GetLocalName();
            if (name == StringDecoder2.GetString(1580863058)) {
                fill.SetLayers(ReadLayouts());
            } else if (name == StringDecoder2.GetString(1580652001)) {
                // This branch and the next both call SetMapper, one with a Transform and one with
                // a ShapeBuilder, so whichever child comes later is the last value passed.
                fill.SetMapper(ReadTransform());
            } else if (name == StringDecoder2.GetString(1580455488)) {
                fill.SetMapper(ReadShapeBuilder());
            } else if (name == StringDecoder2.GetString(1580863078)) {
                fill.SetOffset(ReadMargins());
            } else {
                cursor.SkipElement();
            }
        }
        return fill;
    }
    /// <summary>
    /// Reads the shape kind from an attribute, then loops over children, turning one recognised
    /// child into Margins5 options and skipping all others.
    /// </summary>
    private ShapeBuilder ReadShapeBuilder() {
        ShapeBuilder builder = new ShapeBuilder();
        builder.SetKind(ReadMode());
        while (cursor.FindElement(StringDecoder2.GetString(1580455488))) {
            if (cursor.GetLocalName() == StringDecoder2.GetString(1580863095)) {
                builder.SetOptions(ReadMargins());
            } else {
                cursor.SkipElement();
            }
        }
        return builder;
    }
    /// <summary>
    /// Builds margins from four numeric attributes, each defaulting to 0 and wrapped in a
    /// ScaledCoordinate. For example, only a bottom value of 4 gives bottom 4 and top, left and
    /// right 0.
    /// </summary>
    private Margins5 ReadMargins() {
        Margins5 margins = new Margins5();
        margins.SetBottom(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580711592), 0d)));
        margins.SetTop(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580719090), 0d)));
        margins.SetLeft(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580665441), 0d)));
        margins.SetRight(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580717644), 0d)));
        return margins;
    }
    /// <summary>
    /// Maps an attribute string onto Mode. A missing attribute reads as the empty string, which
    /// matches no case.
    /// </summary>
    private Mode ReadMode() {
        string value = cursor.GetAttributeValue(StringDecoder2.GetString(1580455488), string.Empty);
        if (value == StringDecoder2.GetString(1580671371)) {
            return Mode.Shape;
        }
        if (value == StringDecoder2.GetString(1580584386)) {
            return Mode.Circle;
        }
        if (value == StringDecoder2.GetString(1580453923)) {
            return Mode.Rect;
        }
        // Unknown or missing values fall back to Mode.Shape, the same result as the first explicit
        // match.
        return Mode.Shape;
    }
    /// <summary>
    /// Angle defaults to 0 and the scaled flag to false, so an element with no attributes yields an
    /// unrotated, unscaled transform.
    /// </summary>
    private Transform ReadTransform() {
        Transform transform = new Transform();
        transform.SetAngle(new Angle2(cursor.GetAttributeDouble(StringDecoder2.GetString(1580646624), 0d)));
        transform.SetScaled(cursor.GetAttributeBool(StringDecoder2.GetString(1580862982), false));
        return transform;
    }
    /// <summary>
    /// Collects one Layout2 per matching child in document order; an element with no matching
    /// children gives an empty list, not null.
    /// </summary>
    private System.Collections.Generic.List<Layout2> ReadLayouts() {
        System.Collections.Generic.List<Layout2> layouts = new System.Collections.Generic.List<Layout2>();
        // FindElement is given the layouts element's own name, so the loop is tied to that element
        // while it walks its children.
        while (cursor.FindElement(StringDecoder2.GetString(1580863058))) {
            if (cursor.GetLocalName() == StringDecoder2.GetString(1581159429)) {
                layouts.Add(ReadLayout());
            } else {
                cursor.SkipElement();
            }
        }
        return layouts;
    }
    private Layout2 ReadLayout() {
        Layout2 layout = new Layout2();
        layout.SetOptions(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580672397), 0d)));
        // The offset attribute is read before the resolver is handed the cursor, since the
        // resolver goes on to build the layout's engine from the same element.
        layout.SetEngine(GetReader().ResolveAsset(cursor));
        return layout;
    }
    /// <summary>
    /// Shared by gradient fills and image transforms. A missing attribute gives the empty string,
    /// which matches no case and so falls through to None.
    /// </summary>
    private ExtendMode ReadExtendMode() {
        string value = cursor.GetAttributeValue(StringDecoder2.GetString(1580274947), string.Empty);
        if (value == StringDecoder2.GetString(1580699529)) {
            return ExtendMode.None;
        }
        if (value == StringDecoder2.GetString(1580719855)) {
            return ExtendMode.FlipX;
        }
        if (value == StringDecoder2.GetString(1580719866)) {
            return ExtendMode.FlipY;
        }
        if (value == StringDecoder2.GetString(1580272487)) {
            return ExtendMode.FlipXY;
        }
        // Any unrecognised value is treated like the explicit None value rather than being
        // rejected.
        return ExtendMode.None;
    }
    /// <summary>
    /// Reads the flags and rotated attributes, then walks the children: one becomes the content
    /// entry, one the bounds margins, and two others go through SetRenderer.
    /// </summary>
    private ImageRenderer2 ReadImageRenderer() {
        ImageRenderer2 renderer = new ImageRenderer2();
        // GetAttributeInt returns an int and the cast to uint keeps its bits, so a value of -1
        // becomes 4294967295 rather than failing.
        renderer.SetFlags((uint)cursor.GetAttributeInt(StringDecoder2.GetString(1580381737), 0));
        renderer.SetRotated(cursor.GetAttributeBool(StringDecoder2.GetString(1580863041), false));
        while (cursor.FindElement(StringDecoder2.GetString(1580274837))) {
            string name = cursor.GetLocalName();
            if (name == StringDecoder2.GetString(1580274940)) {
                renderer.SetDecoder(ReadContentEntry());
            } else if (name == StringDecoder2.GetString(1580274929)) {
                renderer.SetBounds(ReadMargins());
            } else if (name == StringDecoder2.GetString(1580457533)) {
                // The clip-effect branch and the image-transform branch both call SetRenderer, so
                // the later child in the document is the last value passed.
                renderer.SetRenderer(ReadClipEffect());
            } else if (name == StringDecoder2.GetString(1580272559)) {
                renderer.SetRenderer(ReadImageTransform());
            } else {
                cursor.SkipElement();
            }
        }
        return renderer;
    }
    /// <summary>
    /// Alignment and wrap mode come from enum attributes, with scales defaulting to 1 and offsets
    /// to 0, so an element with no attributes gives an identity-like transform.
    /// </summary>
    private ImageTransform ReadImageTransform() {
        ImageTransform transform = new ImageTransform();
        transform.SetAlignment(ReadAlignmentMode());
        transform.SetWrapMode(ReadExtendMode());
        // Scales are wrapped in ScaledCoordinate, while the offsets below are passed on as plain
        // doubles.
        transform.SetScaleX(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580455552), 1d)));
        transform.SetScaleY(new ScaledCoordinate(cursor.GetAttributeDouble(StringDecoder2.GetString(1580455579), 1d)));
        transform.SetOffsetX(cursor.GetAttributeDouble(StringDecoder2.GetString(1580348735), 0d));
        transform.SetOffsetY(cursor.GetAttributeDouble(StringDecoder2.GetString(1580608630), 0d));
        return transform;
    }
    /// <summary>
    /// Nine positions are matched: corners and centre through decoded names, edges through single
    /// letters. Anything else falls back to TopLeft.
    /// </summary>
    private AlignmentMode3 ReadAlignmentMode() {
        string value = cursor.GetAttributeValue(StringDecoder2.GetString(1580274958), string.Empty);
        if (value == StringDecoder2.GetString(1580630874)) {
            return AlignmentMode3.TopLeft;
        }
        // The single letters are compared exactly, so "T" or " t" falls through to the TopLeft
        // default.
        if (value == "t") {
            return AlignmentMode3.Top;
        }
        if (value == StringDecoder2.GetString(1580663290)) {
            return AlignmentMode3.TopRight;
        }
        if (value == "l") {
            return AlignmentMode3.Left;
        }
        if (value == StringDecoder2.GetString(1580272474)) {
            return AlignmentMode3.Center;
        }
        if (value == "r") {
            return AlignmentMode3.Right;
        }
        if (value == StringDecoder2.GetString(1580272492)) {
            return AlignmentMode3.BottomLeft;
        }
        if (value == "b") {
            return AlignmentMode3.Bottom;
        }
        if (value == StringDecoder2.GetString(1580726288)) {
            return AlignmentMode3.BottomRight;
        }
        // The fallback equals the first explicit case, so a missing attribute and an explicit
        // top-left look the same afterwards.
        return AlignmentMode3.TopLeft;
    }
    /// <summary>
    /// Starts with no transform set; only a child with the one recognised name supplies margins
    /// through SetTransform, and every other child is skipped.
    /// </summary>
    private ClipEffect ReadClipEffect() {
        ClipEffect effect = new ClipEffect();
        while (cursor.FindElement(StringDecoder2.GetString(1580457533))) {
            if (cursor.GetLocalName() == StringDecoder2.GetString(1580455824)) {
                effect.SetTransform(ReadMargins());
            } else {
                cursor.SkipElement();
            }
        }
        return effect;
    }
    /// <summary>
    /// Attributes are read first, each string defaulting to empty; ReadChildNodes then moves the
    /// cursor through the entry's children, so reordering these steps would read attributes from
    /// the wrong element.
    /// </summary>
    private ContentEntry ReadContentEntry() {
        ContentEntry entry = new ContentEntry();
        entry.SetKey(ReadAlignment());
        entry.SetName(cursor.GetAttributeValue(StringDecoder2.GetString(1580442277), string.Empty));
        entry.SetValue(cursor.GetAttributeValue(StringDecoder2.GetString(1580664554), string.Empty));
        // The child list is always set, even when empty.
        entry.SetItems(ReadChildNodes());
        return entry;
    }
    /// <summary>
    /// Gathers the children of whichever element the cursor is on when this is called, handing four
    /// accepted names to the child reader and skipping everything else.
    /// </summary>
    private System.Collections.Generic.List<ChildNode2> ReadChildNodes() {
        System.Collections.Generic.List<ChildNode2> nodes = new System.Collections.Generic.List<ChildNode2>();
        // The parent name is taken before the loop starts, because inside the loop GetLocalName
        // reports the current child instead.
        string parentName = cursor.GetLocalName();
        while (cursor.FindElement(parentName)) {
            string name = cursor.GetLocalName();
            // Each accepted child is given to the child reader with the cursor on it, and the
            // returned node is appended in document order.
            if (name == StringDecoder2.GetString(1580862678) || name == StringDecoder2.GetString(1580862622) || name == StringDecoder2.GetString(1580862692) || name == StringDecoder2.GetString(1580862944)) {
                nodes.Add(GetChildReader().Read(cursor));
            } else {
                cursor.SkipElement();
            }
        }
        return nodes;
    }
    /// <summary>
    /// Maps an attribute onto Alignment4; a missing or unknown value gives Email, the same as the
    /// first case.
    /// </summary>
    private Alignment4 ReadAlignment() {
        string value = cursor.GetAttributeValue(StringDecoder2.GetString(1580274990), string.Empty);
        if (value == StringDecoder2.GetString(1580360806)) {
            return Alignment4.Email;
        }
        if (value == StringDecoder2.GetString(1580451727)) {
            return Alignment4.Screen;
        }
        if (value == StringDecoder2.GetString(1580720069)) {
            return Alignment4.Print;
        }
        if (value == StringDecoder2.GetString(1580272594)) {
            return Alignment4.HqPrint;
        }
        // This check uses the same decoded string id that ReadExtendMode maps to ExtendMode.None.
        if (value == StringDecoder2.GetString(1580699529)) {
            return Alignment4.None;
        }
        return Alignment4.Email;
    }
    /// <summary>
    /// Checks one attribute against a chain of decoded names, one for each HatchStyle value listed,
    /// and returns at the first match.
    /// </summary>
    private HatchStyle ReadHatchStyle() {
        string value = cursor.GetAttributeValue(StringDecoder2.GetString(1580275041), string.Empty);
        if (value == StringDecoder2.GetString(1580302294)) {
            return HatchStyle.Percent05;
        }
        if (value == StringDecoder2.GetString(1580302315)) {
            return HatchStyle.Percent10;
        }
        if (value == StringDecoder2.GetString(1580302215)) {
            return HatchStyle.Percent20;
        }
        if (value == StringDecoder2.GetString(1580302235)) {
            return HatchStyle.Percent25;
        }
        if (value == StringDecoder2.GetString(1580302255)) {
            return HatchStyle.Percent30;
        }
        if (value == StringDecoder2.GetString(1580301899)) {
            return HatchStyle.Percent40;
        }
        if (value == StringDecoder2.GetString(1580301907)) {
            return HatchStyle.Percent50;
        }
        if (value == StringDecoder2.GetString(1580301947)) {
            return HatchStyle.Percent60;
        }
        if (value == StringDecoder2.GetString(1580301847)) {
            return HatchStyle.Percent70;
        }
        if (value == StringDecoder2.GetString(1580301867)) {
            return HatchStyle.Percent75;
        }
        if (value == StringDecoder2.GetString(1580301887)) {
            return HatchStyle.Percent80;
        }
        if (value == StringDecoder2.GetString(1580302043)) {
            return HatchStyle.Percent90;
        }
        if (value == StringDecoder2.GetString(1580862997)) {
            return HatchStyle.Horizontal;
        }
        if (value == StringDecoder2.GetString(1580716412)) {
            return HatchStyle.Vertical;
        }
        if (value == StringDecoder2.GetString(1580863022)) {
            return HatchStyle.LightHorizontal;
        }
        if (value == StringDecoder2.GetString(1580863037)) {
            return HatchStyle.LightVertical;
        }
        if (value == StringDecoder2.GetString(1580863024)) {
            return HatchStyle.DarkHorizontal;
        }
        if (value == StringDecoder2.GetString(1580863175)) {
            return HatchStyle.DarkVertical;
        }
        if (value == StringDecoder2.GetString(1580863194)) {
            return HatchStyle.NarrowHorizontal;
        }
        if (value == StringDecoder2.GetString(1580863208)) {
            return HatchStyle.NarrowVertical;
        }
        if (value == StringDecoder2.GetString(1580863230)) {
            return HatchStyle.DashedHorizontal;
        }
        if (value == StringDecoder2.GetString(1580863119)) {
            return HatchStyle.DashedVertical;
        }
        if (value == StringDecoder2.GetString(1580412797)) {
            return HatchStyle.Cross;
        }
        if (value == StringDecoder2.GetString(1580863132)) {
            return HatchStyle.BackwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580863123)) {
            return HatchStyle.ForwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580863142)) {
            return HatchStyle.LightDownwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580863159)) {
            return HatchStyle.LightUpwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580861764)) {
            return HatchStyle.DarkDownwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580861781)) {
            return HatchStyle.DarkUpwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580861802)) {
            return HatchStyle.WideDownwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580861819)) {
            return HatchStyle.WideUpwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580861704)) {
            return HatchStyle.DashedDownwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580861723)) {
            return HatchStyle.DashedUpwardDiagonal;
        }
        if (value == StringDecoder2.GetString(1580302149)) {
            return HatchStyle.DiagonalCross;
        }
        if (value == StringDecoder2.GetString(1580861738)) {
            return HatchStyle.SmallCheckerBoard;
        }
        if (value == StringDecoder2.GetString(1580861752)) {
            return HatchStyle.LargeCheckerBoard;
        }
        if (value == StringDecoder2.GetString(1580861902)) {
            return HatchStyle.SmallGrid;
        }
        if (value == StringDecoder2.GetString(1580861917)) {
            return HatchStyle.LargeGrid;
        }
        if (value == StringDecoder2.GetString(1580861904)) {
            return HatchStyle.DottedGrid;
        }
        if (value == StringDecoder2.GetString(1580861926)) {
            return HatchStyle.SmallConfetti;
        }
        if (value == StringDecoder2.GetString(1580861937)) {
            return HatchStyle.LargeConfetti;
        }
        if (value == StringDecoder2.GetString(1580861824)) {
            return HatchStyle.HorizontalBrick;
        }
        if (value == StringDecoder2.GetString(1580861840)) {
            return HatchStyle.DiagonalBrick;
        }
        if (value == StringDecoder2.GetString(1580861856)) {
            return HatchStyle.SolidDiamond;
        }
        if (value == StringDecoder2.GetString(1580861872)) {
            return HatchStyle.OutlinedDiamond;
        }
        if (value == StringDecoder2.GetString(1580861505)) {
            return HatchStyle.DottedDiamond;
        }
        if (value == StringDecoder2.GetString(1580861527)) {
            return HatchStyle.Plaid;
        }
        if (value == StringDecoder2.GetString(1580861547)) {
            return HatchStyle.Sphere;
        }
        if (value == StringDecoder2.GetString(1580861566)) {
            return HatchStyle.Weave;
        }
        if (value == StringDecoder2.GetString(1580861554)) {
            return HatchStyle.Divot;
        }
        if (value == StringDecoder2.GetString(1580861446)) {
            return HatchStyle.Shingle;
        }
        if (value == StringDecoder2.GetString(1580274216)) {
            return HatchStyle.Wave;
        }
        if (value == StringDecoder2.GetString(1580861460)) {
            return HatchStyle.Trellis;
        }
        if (value == StringDecoder2.GetString(1580296068)) {
            return HatchStyle.ZigZag;
        }
        // Anything unmatched, including a missing attribute, becomes Horizontal, which is also the
        // result of its own explicit case.
        return HatchStyle.Horizontal;
    }
    /// <summary>
    /// Creates an ItemParser on first use, so a resolver set with SetReader must be set before
    /// parsing to take effect.
    /// </summary>
    public IAssetResolver GetReader() {
        if (reader == null) {
            reader = new ItemParser();
        }
        return reader;
    }
    /// <summary>
    /// Passing null clears the resolver, and the next GetReader call creates a new ItemParser.
    /// </summary>
    public void SetReader(IAssetResolver value) {
        reader = value;
    }
    /// <summary>
    /// Same lazy pattern as GetReader: an ElementFactory13 is created the first time content-entry
    /// children need reading.
    /// </summary>
    internal IChildDeserializer GetChildReader() {
        if (childReader == null) {
            childReader = new ElementFactory13();
        }
        return childReader;
    }
    /// <summary>
    /// Passing null makes the next GetChildReader call create a new ElementFactory13.
    /// </summary>
    internal void SetChildReader(IChildDeserializer value) {
        childReader = value;
    }
}
