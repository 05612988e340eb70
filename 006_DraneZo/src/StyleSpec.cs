/*
 * Builds a style record from a ParseContext: a fill colour with opacity applied, a bold flag, a
 * picture source name with size and two offsets, three flags, anchor and pivot values, and a layer
 * and a component for each of four sides. Create builds an instance, may pass it through the
 * static Cache gate, then attaches a gradient fill parsed from the source name or loads an SVG or
 * image picture through the engine. The per-side queries return zero for empty or suppressed
 * sides, and the totals add them up in pairs of sides. StyleLayer values are passed through their
 * own static gate. GradientFill turns text like "LINEAR=45,#FF0000 0,#0000FF 1" into colour stops
 * and a linear gradient brush.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

using System.Drawing;

internal sealed class StyleSpec
{
    /// <summary>
    /// The constructor is private, so instances come from Create. It reads every property in a
    /// fixed order, and the side layers must exist before the colour-range step at the end can fill
    /// the gaps.
    /// </summary>
    private StyleSpec(ParseContext aaeVar)
    {
        Identifier = aaeVar.alau(8).__n89fb19598f301a1da5586b5c();
        // The colour is resolved with the context taken from the parse context. A result with
        // alpha 0 becomes Color.Empty, so HasVisibleContent and the opacity step treat it as no
        // fill.
        System.Drawing.Color clr = aaeVar.alau(9).__n4514872972cfc64c08ffca8e(aaeVar.alap().ajwn());
        var c = clr.A == 0 ? System.Drawing.Color.Empty : clr;

        // Opacity is only used when the property value is a NumberFactory. Any other value leaves
        // it null, and the colour and picture steps skip the opacity checks.
        var opacity = aaeVar.alau(PropertyId.PR_OPACITY) as NumberFactory;

        this.FillColor = c;
        // The opacity path rebuilds the colour from the original alpha scaled by the opacity. For
        // example, alpha 200 at opacity 0.5 gives alpha 100. An opacity of exactly 1.0 keeps the
        // value chosen on the line above, and so does an empty colour.
        if (opacity != null && (opacity.MeasureScale() != 1.0) && !c.IsEmpty)
            this.FillColor = System.Drawing.Color.FromArgb(
                    (int)(clr.A * opacity.MeasureScale()),
                    clr.R,
                    clr.G,
                    clr.B);

        // IsBold is true only when property 297 reads exactly 149. Every other value gives false.
        IsBold = aaeVar.alau(297).__n89fb19598f301a1da5586b5c() == 149;

        string str = aaeVar.alau(10).__n0e0ca680fc98242befd8ef07();
        // An empty or null source name, or an opacity of exactly 0, clears all picture fields: an
        // empty name, size -1 and both offsets null. Create then skips picture loading, and
        // ParseFill returns null for the empty name.
        if (str == null || String.Empty.Equals(str) || (opacity != null && opacity.MeasureScale() == 0.0))
        {
            SourceName = string.Empty;
            Size = -1;
            Leading = null;
            Trailing = null;
        }
        else
        {
            SourceName = str;
            Size = aaeVar.alau(14).__n89fb19598f301a1da5586b5c();
            Leading = aaeVar.alau(12).__na0ba9654c4432c8d4b8ad9cf();
            Trailing = aaeVar.alau(13).__na0ba9654c4432c8d4b8ad9cf();
        }

        // A value of 9 leaves selected, locked and hasBorder at false. Any other value sets
        // hasBorder. Selected is set only for 222 and locked only for 223, so a value of 100 sets
        // the border flag and neither of the other two.
        int legacy = aaeVar.alau(305).__n89fb19598f301a1da5586b5c();
        if (legacy != 9)
        {
            SetSelected(legacy == 222);
            SetLocked(legacy == 223);
            SetHasBorder(true);
        }

        // The border flag is also raised when the anchor value has a non-zero slot or fails the
        // check. The anchor is stored in either case, and nothing here clears a flag that an
        // earlier step has set.
        var h = aaeVar.alau(306);
        if (((ITimingValues)h.__na0ba9654c4432c8d4b8ad9cf()).GetSlot() != 0 || !h.__na0ba9654c4432c8d4b8ad9cf().__n1292a798836d5db5f200e7c2())
        {
            SetHasBorder(true);
        }
        SetAnchor(h.__na0ba9654c4432c8d4b8ad9cf());

        var u = aaeVar.alau(307);
        if (((ITimingValues)u.__na0ba9654c4432c8d4b8ad9cf()).GetSlot() != 0 || !u.__na0ba9654c4432c8d4b8ad9cf().__n1292a798836d5db5f200e7c2())
        {
            SetHasBorder(true);
        }
        SetPivot(u.__na0ba9654c4432c8d4b8ad9cf());

        // Each call gives the side index and then its colour, style, width and component property
        // ids. Sides 0 to 3 fill the same positions in the layers and components arrays.
        LoadSide(aaeVar, 0, 23, 25, 26, 172);
        LoadSide(aaeVar, 1, 19, 21, 22, 171);
        LoadSide(aaeVar, 2, 47, 49, 50, 177);
        LoadSide(aaeVar, 3, 33, 35, 36, 174);

        // When any colour range is present, every side that has no layer gets DefaultLayer, and
        // all four sides share the same ColorRangeSet. A side that holds DefaultLayer writes
        // Binding to the single static instance that GetDefaultLayer also returns.
        ColorRangeSet fjrVar = new();
        fjrVar.LoadRanges(aaeVar);
        if (fjrVar.HasAnyValue())
        {
            if (layers[0] == null)
                layers[0] = DefaultLayer;

            if (layers[1] == null)
                layers[1] = DefaultLayer;

            if (layers[2] == null)
                layers[2] = DefaultLayer;

            if (layers[3] == null)
                layers[3] = DefaultLayer;

            layers[0].Binding = fjrVar;
            layers[1].Binding = fjrVar;
            layers[2].Binding = fjrVar;
            layers[3].Binding = fjrVar;
        }
    }

    /// <summary>
    /// This static gate is used only by Create. Each new instance is passed to Filter, and the
    /// object it returns is what Create hands back.
    /// </summary>
    private static PermissionGate Cache = new PermissionGate();

    /// <summary>
    /// DefaultLayer has kind 95, a NullComponent and an empty tint. GetLayer returns it for empty
    /// sides, and kind 95 makes GetKindValue and GetComponentSize return 0 for it.
    /// </summary>
    private static StyleLayer DefaultLayer = StyleLayer.Intern(95, new NullComponent(), System.Drawing.Color.Empty);

    public bool IsLocked()
    {
        return this.locked;
    }

    private void SetLocked(bool value)
    {
        locked = value;
    }

    public bool IsSelected()
    {
        return this.selected;
    }

    private void SetSelected(bool value)
    {
        selected = value;
    }

    public BlockValue GetAnchor()
    {
        return this.anchor;
    }

    private void SetAnchor(BlockValue value)
    {
        anchor = value;
    }

    public BlockValue GetPivot()
    {
        return this.pivot;
    }

    private void SetPivot(BlockValue value)
    {
        pivot = value;
    }

    public bool HasBorder()
    {
        return this.hasBorder;
    }

    private void SetHasBorder(bool value)
    {
        hasBorder = value;
    }

    public bool HasFill()
    {
        return this.fill != null;
    }

    public FillBase GetFill()
    {
        return this.fill;
    }

    /// <summary>
    /// Accepts only text of the form name=rest. With name LINEAR in any case,
    /// "linear=90,#FF0000,#0000FF" gives a GradientFill built from "90,#FF0000,#0000FF". Any other
    /// name, a null string or text without '=' gives null.
    /// </summary>
    private static FillBase ParseFill(string str)
    {
        string style = null;
        if (str != null)
        {
            var regex = new Regex(@"^(\w+)=(.+)$", RegexOptions.IgnoreCase);
            if (regex.IsMatch(str))
            {
                var match = regex.Match(str);
                if (match.Groups.Count == 3)
                {
                    string name = match.Groups[1].Captures[0].Value;
                    style = match.Groups[2].Captures[0].Value;
                    if (name.ToUpperInvariant() == "LINEAR")
                    {
                        return new GradientFill(style);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the default layer.
    /// </summary>
    public static StyleLayer GetDefaultLayer()
    {
        return DefaultLayer;
    }

    /// <summary>
    /// Constructs the instance, passes it through Cache when every side target and both offsets
    /// pass the check, and loads a picture only when the instance that comes back is the new one.
    /// </summary>
    public static StyleSpec Create(ParseContext VarValueList)
    {
        StyleSpec imageArtifacts = new StyleSpec(VarValueList);

        StyleSpec cachedImageArtifacts = null;
        // Null sides and null offsets count as passing. If any one fails, cachedImageArtifacts
        // stays null and the new instance is returned without filtering.
        if ((imageArtifacts.components[0] == null || imageArtifacts.components[0].GetTarget().__n1292a798836d5db5f200e7c2())
            && (imageArtifacts.components[1] == null || imageArtifacts.components[1].GetTarget().__n1292a798836d5db5f200e7c2())
            && (imageArtifacts.components[2] == null || imageArtifacts.components[2].GetTarget().__n1292a798836d5db5f200e7c2())
            && (imageArtifacts.components[3] == null || imageArtifacts.components[3].GetTarget().__n1292a798836d5db5f200e7c2())
            && (imageArtifacts.Leading == null || imageArtifacts.Leading.__n1292a798836d5db5f200e7c2())
            && (imageArtifacts.Trailing == null || imageArtifacts.Trailing.__n1292a798836d5db5f200e7c2()))
        {
            cachedImageArtifacts = (StyleSpec)Cache.Filter(imageArtifacts);
        }

        // The fill is set on the new instance before the cache result is known. When the gate
        // returns a different object, that object is returned and this fill is not copied to it.
        imageArtifacts.fill = ParseFill(imageArtifacts.SourceName);
        if (cachedImageArtifacts == null || cachedImageArtifacts == imageArtifacts)
        {
            // Pictures are loaded only when the source name did not parse as a gradient and is not
            // empty. The .svg test on the formatted path ignores case.
            if (imageArtifacts.fill == null && !string.IsNullOrEmpty(imageArtifacts.SourceName))
            {
                string possibFilePath = Formatter.avsr(imageArtifacts.SourceName);
                bool isSVG = possibFilePath.EndsWith(".svg", StringComparison.OrdinalIgnoreCase);

                var curContext = VarValueList.alap().ajwn();

                var curRes = curContext.GetServices();
                if (isSVG)
                {
                    // For SVG, the text is kept for HasText and GetText. Its measured width and
                    // height size the page layout, and that layout becomes the parent of a new
                    // cache entry. If the SVG lookup returns null, text and layout both stay null.
                    var _svgAsStringAlsoSvg = curContext.GetEngine().bqeh().gjay(possibFilePath, curRes);
                    if (_svgAsStringAlsoSvg != null)
                    {
                        imageArtifacts.text = _svgAsStringAlsoSvg;

                        var textDims = new DocumentLayout(curContext.GetEngineLoader().__nd0147e41760a9a1212bc6e3c()).MeasureDocument(_svgAsStringAlsoSvg).ToSize();

                        var _svgAsImage = new ImageCacheEntry(possibFilePath, StringDecoder2.GetString(1580724941));
                        _svgAsImage.SetParent(new PageLayout4(textDims.Width, textDims.Height, 96, 96, curRes.GetSize()));

                        imageArtifacts.layout = _svgAsImage;
                    }
                }
                else
                {
                    // For any other extension, the engine's image lookup result is stored directly
                    // as the layout, including a null result.
                    var image = curContext.GetEngine().bqeg().coxi(possibFilePath, curRes);

                    imageArtifacts.layout = image;
                }
            }
        }

        // Returns the gate's object when it differs from null, otherwise the new instance.
        return cachedImageArtifacts ?? imageArtifacts;
    }

    /// <summary>
    /// The component is stored for every side, whatever its style. A layer is created only when the
    /// style is not 95, so a side with style 95 keeps a null layer and reads as empty.
    /// </summary>
    private void LoadSide(ParseContext VarValueList, int n, int colorProperty, int styleProperty, int widthProperty, int componentProperty)
    {
        components[n] = VarValueList.alau(componentProperty).__n300aa80933c6b04b6d84f8fc();

        int artS = VarValueList.alau(styleProperty).__n89fb19598f301a1da5586b5c();
        if (artS != 95)
        {
            var curContext = VarValueList.alap().ajwn();
            // StyleLayer.Intern is given the style, the width component and the colour resolved
            // with the current context, and returns what its gate yields.
            SetLayer(StyleLayer.Intern(artS, VarValueList.alau(widthProperty).__n300aa80933c6b04b6d84f8fc(), VarValueList.alau(colorProperty).__n4514872972cfc64c08ffca8e(curContext)), n);
        }
    }

    private void SetLayer(StyleLayer border, int n)
    {
        layers[n] = border;
    }

    /// <summary>
    /// Never returns null: an empty side yields the shared DefaultLayer.
    /// </summary>
    public StyleLayer GetLayer(int n)
    {
        if (layers[n] == null)
        {
            return GetDefaultLayer();
        }

        return layers[n];
    }

    public bool HasText()
    {
        return !string.IsNullOrEmpty(text);
    }

    public string GetText()
    {
        return text;
    }

    public ImageCacheEntry GetLayout()
    {
        return layout;
    }

    /// <summary>
    /// The four CountKind methods only fix the side index (2, 3, 0 or 1) passed to GetKindValue.
    /// </summary>
    public int CountKindTwo(
        bool pdfPrinter)
    {
        return this.GetKindValue(2, pdfPrinter);
    }

    public int CountKindThree(
        bool pdfPrinter)
    {
        return this.GetKindValue(3, pdfPrinter);
    }

    public int CountKindZero(
        bool pdfPrinter)
    {
        return this.GetKindValue(0, pdfPrinter);
    }

    public int CountKindOne(
        bool pdfPrinter)
    {
        return this.GetKindValue(1, pdfPrinter);
    }

    /// <summary>
    /// The four SizedKind methods only fix the side index passed to GetSizedValue, which reads the
    /// components array and not the layers.
    /// </summary>
    public int SizedKindTwo(
        bool pdfPrinter,
        Argument2 context)
    {
        return this.GetSizedValue(2, pdfPrinter, context);
    }

    public int SizedKindThree(
        bool pdfPrinter,
        Argument2 context)
    {
        return this.GetSizedValue(3, pdfPrinter, context);
    }

    public int SizedKindZero(
        bool pdfPrinter,
        Argument2 context)
    {
        return this.GetSizedValue(0, pdfPrinter, context);
    }

    public int SizedKindOne(
        bool pdfPrinter,
        Argument2 context)
    {
        return this.GetSizedValue(1, pdfPrinter, context);
    }

    /// <summary>
    /// Returns 0 for an empty side, for kinds 95 and 57, and, when pdfPrinter is true, for a
    /// component whose IsSecondActive is true. Otherwise it returns the size from the layer's
    /// component. A side holding DefaultLayer stops at the kind 95 test.
    /// </summary>
    public int GetKindValue(
        int pr,
        bool pdfPrinter)
    {
        if (null == layers[pr] || layers[pr].Kind == 95)
        {
            return 0;
        }

        if (layers[pr].Kind == 57
            || (pdfPrinter && layers[pr].Component.IsSecondActive()))
        {
            return 0;
        }

        return this.layers[pr].Component.__nb4edca5c5235dcd8d7bd8231();
    }

    public Color GetColor(int i)
    {
        if (this.layers[i] == null)
        {
            return Color.Empty;
        }

        return this.layers[i].GetTint();
    }

    /// <summary>
    /// A null layer reports kind 95, the same as DefaultLayer, so callers see no difference between
    /// the two.
    /// </summary>
    public int GetKind(int i)
    {
        if (this.layers[i] == null)
        {
            return 95;
        }

        return this.layers[i].Kind;
    }

    /// <summary>
    /// Null both for an empty side and for a layer whose Binding was never set. Bindings are set
    /// only by the colour-range step in the constructor.
    /// </summary>
    public ColorRangeSet GetBinding(int i)
    {
        if (this.layers[i] == null)
        {
            return null;
        }

        return this.layers[i].Binding;
    }

    /// <summary>
    /// Uses the side's component, not its layer, so a side can report a size even when its style
    /// left it without a layer. The context is passed through unchanged; ToString passes null.
    /// </summary>
    public int GetSizedValue(
        int pr,
        bool pdfPrinter,
        Argument2 context)
    {
        if (null == this.components[pr])
        {
            return 0;
        }

        if (pdfPrinter && this.components[pr].IsSecondActive())
        {
            return 0;
        }

        return this.components[pr].__nb4edca5c5235dcd8d7bd8231(context);
    }

    public LinkPair GetComponent(int i)
    {
        return this.components[i];
    }

    /// <summary>
    /// Adds the sized and counted values of sides 2 and 3. For example, sizes 2 and 3 with counts 1
    /// and 1 give 7. TotalKindsZeroOne does the same for sides 0 and 1.
    /// </summary>
    public int TotalKindsTwoThree(
        bool pdfPrinter,
        Argument2 context)
    {
        return this.SizedKindTwo(pdfPrinter, context)
            + this.SizedKindThree(pdfPrinter, context)
            + this.CountKindTwo(pdfPrinter)
            + this.CountKindThree(pdfPrinter);
    }

    public int TotalKindsZeroOne(
        bool pdfPrinter,
        Argument2 context)
    {
        return this.SizedKindZero(pdfPrinter, context)
            + this.SizedKindOne(pdfPrinter, context)
            + this.CountKindZero(pdfPrinter)
            + this.CountKindOne(pdfPrinter);
    }

    /// <summary>
    /// Uses pdfPrinter false and a null context, so a component that needs a context must accept
    /// null here.
    /// </summary>
    public override string ToString()
    {
        return "{borders = {"
            + $"{this.CountKindZero(false)},"
            + $"{this.CountKindOne(false)},"
            + $"{this.CountKindTwo(false)},"
            + $"{this.CountKindThree(false)}"
            + $"}},colors = {{"
            + $"{this.GetColor(0)},"
            + $"{this.GetColor(1)},"
            + $"{this.GetColor(2)},"
            + $"{this.GetColor(3)}"
            + $"}},margins = {{"
            + $"{this.SizedKindZero(false, null)},"
            + $"{this.SizedKindOne(false, null)},"
            + $"{this.SizedKindTwo(false, null)},"
            + $"{this.SizedKindThree(false, null)}}}}}";
    }

    /// <summary>
    /// True for a non-empty fill colour, a loaded layout, a gradient fill or non-empty SVG text.
    /// After Create, a non-null layout with no text means a non-SVG picture or an SVG cache entry.
    /// </summary>
    public bool HasVisibleContent()
    {
        return !this.FillColor.IsEmpty
            || this.GetLayout() != null
            || this.HasFill()
            || this.HasText();
    }

    /// <summary>
    /// With pdfPrinter false, only kinds 95 and 57 or empty sides make a side count as 0.
    /// </summary>
    public bool HasAnyCount()
    {
        return this.CountKindZero(false) + this.CountKindOne(false) + this.CountKindTwo(false) + this.CountKindThree(false) > 0;
    }

    public bool HasSizedContent(Argument2 context)
    {
        return this.SizedKindZero(false, context) + this.SizedKindOne(false, context) + this.SizedKindTwo(false, context) + this.SizedKindThree(false, context) > 0;
    }

    /// <summary>
    /// After the colour-range step in the constructor, this is true, because every side then holds
    /// at least DefaultLayer.
    /// </summary>
    public bool HasAnyLayer()
    {
        return this.layers[0] != null
            || this.layers[1] != null
            || this.layers[2] != null
            || this.layers[3] != null;
    }

    public System.Drawing.Color GetFillColor()
    {
        return this.FillColor;
    }

    public int GetIdentifier()
    {
        return this.Identifier;
    }

    public string GetSourceName()
    {
        return this.SourceName;
    }

    public int GetSize()
    {
        return this.Size;
    }

    public BlockValue GetLeading()
    {
        return this.Leading;
    }

    public BlockValue GetTrailing()
    {
        return this.Trailing;
    }

    public ImageCacheEntry GetLayoutValue()
    {
        return this.layout;
    }

    /// <summary>
    /// Returns the internal array itself, so a caller that writes into it changes this instance and
    /// its equality. GetComponents behaves the same way.
    /// </summary>
    public StyleLayer[] GetLayers()
    {
        return this.layers;
    }

    public LinkPair[] GetComponents()
    {
        return this.components;
    }

    /// <summary>
    /// Identity, fill colour, picture name, offsets and size are compared by value. The layer and
    /// component arrays are compared element by element.
    /// </summary>
    public override bool Equals(object @object)
    {
        // Bold, locked, selected, border, anchor, pivot, fill, layout and text are not compared,
        // so instances that differ only in these count as equal.
        if (this == @object)
        {
            return true;
        }

        if (!(@object is StyleSpec obj))
        {
            return false;
        }

        return this.Identifier == obj.Identifier
            && EqualityHelper.ObjectsEqual((object)this.FillColor, (object)obj.FillColor)
            && EqualityHelper.ObjectsEqual((object)this.SourceName, (object)obj.SourceName)
            && EqualityHelper.ObjectsEqual((object)this.Leading, (object)obj.Leading)
            && EqualityHelper.ObjectsEqual((object)this.Trailing, (object)obj.Trailing)
            && this.Size == obj.Size
            && System.Linq.Enumerable.SequenceEqual(this.layers, obj.layers)
            && System.Linq.Enumerable.SequenceEqual(this.components, obj.components);
    }

    /// <summary>
    /// The result is cached on first use, with -1 meaning not yet computed. It covers the same
    /// fields Equals compares, with the arrays hashed element by element, so equal instances hash
    /// alike.
    /// </summary>
    public override int GetHashCode()
    {
        if (this.hashCode == -1)
        {
            int result = CombineHashes(new object[]
            {
                this.FillColor,
                this.SourceName,
                this.Leading,
                this.Trailing,
                this.layers[0],
                this.layers[1],
                this.layers[2],
                this.layers[3],
                this.components[0],
                this.components[1],
                this.components[2],
                this.components[3]
            });
            result = 37 * result + this.Identifier;
            result = 37 * result + this.Size;
            this.hashCode = result;
        }

        return this.hashCode;
    }

    /// <summary>
    /// Starts at 17 and multiplies by 37 for each item, with null counting as 0. For example, two
    /// nulls give 17 × 37 × 37 = 23273. Overflow wraps in C#'s default unchecked context.
    /// </summary>
    private static int CombineHashes(System.Object[] p)
    {
        int hash = 17;
        foreach (object item in p)
        {
            hash = 37 * hash + ((item == null) ? 0 : item.GetHashCode());
        }
        return hash;
    }

    /// <summary>
    /// -1 marks that GetHashCode has not stored a value yet.
    /// </summary>
    private int hashCode = -1;
    public int Identifier;

    public System.Drawing.Color FillColor;

    public string SourceName;
    public int Size;
    public BlockValue Leading;
    public BlockValue Trailing;
    private bool locked;
    private bool selected;
    private BlockValue anchor;
    private BlockValue pivot;
    private bool hasBorder;
    private ImageCacheEntry layout;
    private string text;
    public bool IsBold;
    private FillBase fill;
    /// <summary>
    /// Indexed by side, 0 to 3, in the order LoadSide is called. Null means the side's style was 95
    /// and no colour range filled it.
    /// </summary>
    private StyleLayer[] layers = new StyleLayer[4];
    /// <summary>
    /// Filled for every side by LoadSide from the component property, and read by GetSizedValue and
    /// Create.
    /// </summary>
    private LinkPair[] components = new LinkPair[4];

    /// <summary>
    /// Kind, tint and Component are fixed at construction and alone decide equality and hash.
    /// Binding, Order and Priority can change without affecting either. Instances are made only
    /// through Intern.
    /// </summary>
    internal sealed class StyleLayer
    {
        internal ColorRangeSet Binding;
        internal int Order;
        internal int Priority;

        internal readonly int Kind;
        private readonly System.Drawing.Color tint;
        internal readonly LinkPair Component;
        private int hashCode = -1;

        private StyleLayer(int artifactStyle, LinkPair artifactWidth, System.Drawing.Color artifactColor)
        {
            Kind = artifactStyle;
            Component = artifactWidth;
            tint = artifactColor;
        }

        private static PermissionGate cache = new();

        /// <summary>
        /// Wraps a new layer in the static gate and returns what Filter gives back, cast to
        /// StyleLayer.
        /// </summary>
        public static StyleLayer Intern(int i, LinkPair wzgVar, System.Drawing.Color color)
        {
            return (StyleLayer)cache.Filter(new StyleLayer(i, wzgVar, color));
        }

        public int GetKind()
        {
            return this.Kind;
        }

        public System.Drawing.Color GetTint()
        {
            return this.tint;
        }

        public LinkPair GetComponent()
        {
            return this.Component;
        }

        /// <summary>
        /// Same zero rule as GetKindValue for kinds 95 and 57, but with no pdfPrinter check. Any
        /// other kind calls the component, so a null Component would throw here.
        /// </summary>
        public int GetComponentSize()
        {
            if (this.Kind == 95 || this.Kind == 57)
            {
                return 0;
            }

            return this.Component.__nb4edca5c5235dcd8d7bd8231();
        }

        /// <summary>
        /// For kind 95, an empty tint and a NullComponent, this gives "{Border@-width95,Color
        /// [Empty],{AffixExpr{NoTerms}}}".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder("{Border@");
            str.Append("-width").Append(this.Kind);

            str.Append(",");
            str.Append(this.tint);
            str.Append(",");
            str.Append(this.Component);

            str.Append('}');

            return str.ToString();
        }

        public override bool Equals(object @object)
        {
            if (this == @object)
            {
                return true;
            }

            if (!(@object is StyleLayer obj))
            {
                return false;
            }

            return EqualityHelper.ObjectsEqual((object)this.tint, (object)obj.tint)
                && this.Kind == obj.Kind
                && EqualityHelper.ObjectsEqual((object)this.Component, (object)obj.Component);
        }

        /// <summary>
        /// An empty tint and a null component both add 0. The -1 sentinel works as in the outer
        /// class.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.hashCode == -1)
            {
                int result = 17;
                result = 37 * result + (this.tint.IsEmpty ? 0 : this.tint.GetHashCode());
                result = 37 * result + this.Kind;
                result = 37 * result + (this.Component == null ? 0 : this.Component.GetHashCode());
                this.hashCode = result;
            }

            return this.hashCode;
        }

    }


    /// <summary>
    /// Stands in for a width component. Both size overloads return 0 and IsSecondActive is true.
    /// Every other member throws NotSupportedException, so a DefaultLayer component must never have
    /// its items, ports or target read.
    /// </summary>
    private sealed class NullComponent : LinkPair
    {
        public override Value2 GetItem(int n)
        {
            throw new System.NotSupportedException();
        }

        public override Value2 GetSecondPort()
        {
            throw new System.NotSupportedException();
        }

        public override BlockValue GetTarget()
        {
            throw new System.NotSupportedException();
        }

        public override Value2 GetFirstPort()
        {
            throw new System.NotSupportedException();
        }

        public override int __nb4edca5c5235dcd8d7bd8231()
        {
            return 0;
        }

        public override int __nb4edca5c5235dcd8d7bd8231(Argument2 context)
        {
            return 0;
        }

        public override bool IsSecondActive()
        {
            return true;
        }

        public override void SetItem(int n, Value2 wzgVar, bool flag)
        {
            throw new System.NotSupportedException();
        }

        public override string ToString()
        {
            return "{AffixExpr{NoTerms}}";
        }


    }

    /// <summary>
    /// The kind is fixed in the constructor, and a subclass supplies a brush for a given area.
    /// GradientFill always uses Linear.
    /// </summary>
    internal abstract class FillBase
    {
        internal enum FillKind
        {
            Linear,
            Radial,
            Pattern,
            Image,
            Solid,
        }

        private FillKind kind;
        public FillBase(FillKind type)
        {
            this.SetFillKind(type);
        }

        public FillKind GetFillKind()
        {
            return this.kind;
        }

        private void SetFillKind(FillKind value)
        {
            this.kind = value;
        }

        public abstract ScaledSource CreateBrush(RectangleF impliedArea);


    }

    /// <summary>
    /// Holds a direction or an explicit angle, plus the colour stops parsed from the
    /// comma-separated text after "LINEAR=". Each CreateBrush call builds a new source from these.
    /// </summary>
    internal sealed class GradientFill : FillBase
    {
        private GradientDirection direction;
        private float angle;
        private System.Collections.Generic.List<GradientStop> colorStops;

        internal enum GradientDirection
        {
            BottomTop,
            LeftRight,
            RightLeft,
            TopBottom,
            Angle,
        }

        internal sealed class GradientStop
        {
            private ColorValue9 color;
            private float? position;

            public ColorValue9 GetColor()
            {
                return this.color;
            }

            public void SetColor(ColorValue9 value)
            {
                this.color = value;
            }

            public float? GetPosition()
            {
                return this.position;
            }

            public void SetPosition(float? value)
            {
                this.position = value;
            }
        }

        /// <summary>
        /// The first element is an angle or a direction name, and each later element is "colour
        /// [position]". For example, "45, #80FF0000 0.5" gives direction Angle, angle 45 and one
        /// red stop with alpha 128 at 0.5. Empty text leaves colorStops null.
        /// </summary>
        public GradientFill(string stringValue)
           : base(FillBase.FillKind.Linear)
        {
            var elements = stringValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (elements.Length != 0)
            {
                // Numbers are parsed with the invariant culture. If the text is neither a number
                // nor one of the four names, direction keeps its default, BottomTop, the enum's
                // first member.
                if (!float.TryParse(elements[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out this.angle))
                {
                    switch (elements[0].Trim().ToUpperInvariant())
                    {
                        case "BOTTOMTOP":
                            this.direction = GradientDirection.BottomTop;
                            break;
                        case "LEFTRIGHT":
                            this.direction = GradientDirection.LeftRight;
                            break;
                        case "RIGHTLEFT":
                            this.direction = GradientDirection.RightLeft;
                            break;
                        case "TOPBOTTOM":
                            this.direction = GradientDirection.TopBottom;
                            break;
                    }
                }
                else
                {
                    this.direction = GradientDirection.Angle;
                }

                this.colorStops = new(elements.Length - 1);
                // The '#' is optional and the pattern is not anchored, so it matches the first run
                // of three or four hex pairs inside the token. With four pairs, the first pair is
                // alpha.
                var hexMatcher = new Regex(@"#?([0-9a-f]{2})([0-9a-f]{2})([0-9a-f]{2})([0-9a-f]{2})?", RegexOptions.IgnoreCase);

                for (int i = 1; i < elements.Length; i++)
                {
                    string[] headers = elements[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    var match = hexMatcher.Match(headers[0]);
                    var color = new GradientStop();
                    // A token with no hex match fails when the group captures are read, and that
                    // stop becomes white.
                    try
                    {
                        color.SetColor(!match.Groups[4].Success
                             ? ColorValue9.FromArgb(255,
                                 Convert.ToInt32(match.Groups[1].Captures[0].Value, 16),
                                 Convert.ToInt32(match.Groups[2].Captures[0].Value, 16),
                                 Convert.ToInt32(match.Groups[3].Captures[0].Value, 16))
                             : ColorValue9.FromArgb(Convert.ToInt32(match.Groups[1].Captures[0].Value, 16),
                             Convert.ToInt32(match.Groups[2].Captures[0].Value, 16),
                             Convert.ToInt32(match.Groups[3].Captures[0].Value, 16),
                             Convert.ToInt32(match.Groups[4].Captures[0].Value, 16)));
                    }
                    catch (Exception)
                    {
                        color.SetColor(ColorValue9.White);
                    }

                    // A second token becomes the stop position, parsed with the invariant culture.
                    // Without one, the position stays null until BuildStops fills it.
                    if (headers.Length > 1)
                    {
                        color.SetPosition(float.Parse(headers[1], System.Globalization.CultureInfo.InvariantCulture));
                    }

                    this.colorStops.Add(color);
                }
            }
        }

        /// <summary>
        /// An explicit angle is shifted by -90, so 45 becomes -45. Named directions use the
        /// diagonal of the area: a 100×100 area gives 45°, so LeftRight returns -45, TopBottom 45,
        /// BottomTop -135 and RightLeft 135.
        /// </summary>
        private float GetAngle(RectangleF impliedArea)
        {
            if (this.direction == GradientDirection.Angle)
            {
                return this.angle - 90;
            }

            // Converting to degrees
            float transitionAngle = (float)(Math.Atan((impliedArea.Height / impliedArea.Width)) * 180 / Math.PI);
            switch (this.direction)
            {
                case GradientDirection.BottomTop:
                    return -(transitionAngle + 90);
                case GradientDirection.LeftRight:
                    return -(90 - transitionAngle);
                case GradientDirection.RightLeft:
                    return transitionAngle + 90;
                case GradientDirection.TopBottom:
                    return 90 - transitionAngle;
            }
            return 0;
        }

        /// <summary>
        /// Works on copies, so colorStops keeps its null positions and each brush recomputes them.
        /// A missing first position becomes 0 and a missing last one becomes 1.
        /// </summary>
        private LineStyle3[] BuildStops()
        {
            var gradientColors = new List<GradientStop>(colorStops.Count);
            foreach (var color in colorStops)
            {
                var copy = new GradientStop();
                copy.SetColor(new ColorValue9(color.GetColor().ToArgbInt()));
                copy.SetPosition(color.GetPosition());
                gradientColors.Add(copy);
            }


            var stops = new List<LineStyle3>(colorStops.Count);

            if (gradientColors[0].GetPosition() == null)
            {
                gradientColors[0].SetPosition(0);
            }
            if (gradientColors[colorStops.Count - 1].GetPosition() == null)
            {
                gradientColors[colorStops.Count - 1].SetPosition(1);
            }

            // Расчет пропущенных значений position
            for (int i = 1; i < colorStops.Count - 1; i++)
            {
                if (gradientColors[i].GetPosition() == null)
                { // Начальный position

                    var leftPosition = gradientColors[i - 1].GetPosition() ?? throw new InvalidOperationException($"Initial position of the border gradient can not be defined");
                    float rightPosition = 0;

                    // Нужно найти следующий position с заданным значением и посчитать сколько в середине элементов с empty position
                    int emptyPositionsCount = 1;
                    for (var j = i + 1; j < colorStops.Count; j++)
                    {
                        if (gradientColors[j].GetPosition() != null)
                        {
                            rightPosition = gradientColors[j].GetPosition() ?? throw new InvalidOperationException($"Final position of the border gradient can not be defined");
                            break;
                        }
                        emptyPositionsCount++;
                    }

                    // Missing positions are spaced evenly between the known ones on each side. For
                    // positions 0, null, null, 0.9: two are empty, the step is 0.9/3 = 0.3, and
                    // they get 0.3 and 0.6. Later turns of the outer loop then find them set.
                    var step = (rightPosition - leftPosition) / (emptyPositionsCount + 1);

                    // Заполняем позиции
                    for (var j = i; j < i + emptyPositionsCount; j++)
                    {
                        gradientColors[j].SetPosition(leftPosition + step * (j - i + 1));
                    }
                }
            }

            // Последнее преобразование - попытка сделать реализацию градиента из фона наиболее схожую
            // Если нулевая позиция градиента не равна 0 - то следует добавить цвет с alpha=0
            if (gradientColors[0].GetPosition() != 0)
            {
                // A first stop at 0.2, for example, gets a transparent white stop inserted at 0.
                // The last-stop check below adds one at 1 in the same way.
                var first = new GradientStop();
                first.SetColor(new ColorValue9(0, 255, 255, 255));
                first.SetPosition(0);
                gradientColors.Insert(0, first);
            }

            if (gradientColors[gradientColors.Count - 1].GetPosition() != 1)
            {
                var last = new GradientStop();
                last.SetColor(new ColorValue9(0, 255, 255, 255));
                last.SetPosition(1);
                gradientColors.Add(last);
            }


            foreach (var color in gradientColors)
            {
                stops.Add(new LineStyle3(
                    color.GetColor(),
                    color.GetPosition() ?? throw new InvalidOperationException($"Color position of the border gradient can not be defined")));
            }

            return stops.ToArray();
        }

        /// <summary>
        /// Builds a new linear gradient source over the area at the angle from GetAngle, then gives
        /// it the stops from BuildStops.
        /// </summary>
        public override ScaledSource CreateBrush(RectangleF impliedArea)
        {
            var source = new LinearGradientSource(
                        impliedArea,
                        GetAngle(impliedArea),
                        true);
            source.bxcy(BuildStops());
            return source;
        }

    }
}
