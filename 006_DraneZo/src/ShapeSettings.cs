/*
 * Stores shape settings and publishes them through IGlyphTables as two fixed tables. Setters are
 * plain assignments with no checks. GetTablesA turns the text and numeric values into twelve
 * PropertyEntry2 rows, and GetTablesB turns the object-valued styles into nine ConfigNode2 rows.
 * The counters start at zero, but the five FlaggedComponent edges start null and must be set
 * before GetTablesA runs, because it calls a method on each of them.
 */
using System.Collections.Generic;
internal sealed class ShapeSettings : IGlyphTables {
    private ReferencePair2 fillStyle;
    private LineStyle lineStyle;
    private PropertyProvider borderStyle;
    private string titleText;
    private string subtitleText;
    private MetadataBuilder shadowStyle;
    /// <summary>
    /// The counters begin as CounterValue(0u), so GetTablesA can read them without any prior setter
    /// call.
    /// </summary>
    private CounterValue widthValue = new CounterValue(0u);
    private CounterValue heightValue = new CounterValue(0u);
    private CounterValue offsetValue = new CounterValue(0u);
    private CounterValue marginValue = new CounterValue(0u);
    private PropertyBag outlineStyle;
    private GradientStyle gradientStyle;
    private DescriptorProvider2 textureStyle;
    private AnnotationResourceProvider patternStyle;
    private AttributeProvider imageStyle;
    /// <summary>
    /// No initializer, so this stays null until SetLeftEdge is called; the same holds for the other
    /// four edges.
    /// </summary>
    private FlaggedComponent leftEdge;
    private CounterValue paddingValue = new CounterValue(0u);
    private FlaggedComponent rightEdge;
    private FlaggedComponent topEdge;
    private FlaggedComponent bottomEdge;
    private FlaggedComponent centerEdge;
    internal CounterValue GetWidthValue() {
        return widthValue;
    }
    /// <summary>
    /// Accepts null without complaint, and a null counter then makes GetTablesA throw
    /// NullReferenceException when it reads the value. The other counter setters behave the same
    /// way.
    /// </summary>
    internal void SetWidthValue(CounterValue value) {
        widthValue = value;
    }
    internal CounterValue GetHeightValue() {
        return heightValue;
    }
    internal void SetHeightValue(CounterValue value) {
        heightValue = value;
    }
    internal CounterValue GetOffsetValue() {
        return offsetValue;
    }
    internal void SetOffsetValue(CounterValue value) {
        offsetValue = value;
    }
    internal CounterValue GetMarginValue() {
        return marginValue;
    }
    internal void SetMarginValue(CounterValue value) {
        marginValue = value;
    }
    internal ReferencePair2 GetFillStyle() {
        return fillStyle;
    }
    internal void SetFillStyle(ReferencePair2 value) {
        fillStyle = value;
    }
    internal MetadataBuilder GetShadowStyle() {
        return shadowStyle;
    }
    internal void SetShadowStyle(MetadataBuilder value) {
        shadowStyle = value;
    }
    internal LineStyle GetLineStyle() {
        return lineStyle;
    }
    internal void SetLineStyle(LineStyle value) {
        lineStyle = value;
    }
    internal PropertyProvider GetBorderStyle() {
        return borderStyle;
    }
    internal void SetBorderStyle(PropertyProvider value) {
        borderStyle = value;
    }
    internal string GetTitleText() {
        return titleText;
    }
    internal void SetTitleText(string value) {
        titleText = value;
    }
    internal string GetSubtitleText() {
        return subtitleText;
    }
    internal void SetSubtitleText(string value) {
        subtitleText = value;
    }
    internal PropertyBag GetOutlineStyle() {
        return outlineStyle;
    }
    internal void SetOutlineStyle(PropertyBag value) {
        outlineStyle = value;
    }
    internal GradientStyle GetGradientStyle() {
        return gradientStyle;
    }
    internal void SetGradientStyle(GradientStyle value) {
        gradientStyle = value;
    }
    internal DescriptorProvider2 GetTextureStyle() {
        return textureStyle;
    }
    internal void SetTextureStyle(DescriptorProvider2 value) {
        textureStyle = value;
    }
    internal AnnotationResourceProvider GetPatternStyle() {
        return patternStyle;
    }
    internal void SetPatternStyle(AnnotationResourceProvider value) {
        patternStyle = value;
    }
    internal AttributeProvider GetImageStyle() {
        return imageStyle;
    }
    internal void SetImageStyle(AttributeProvider value) {
        imageStyle = value;
    }
    internal FlaggedComponent GetLeftEdge() {
        return leftEdge;
    }
    internal void SetLeftEdge(FlaggedComponent value) {
        leftEdge = value;
    }
    internal CounterValue GetPaddingValue() {
        return paddingValue;
    }
    internal void SetPaddingValue(CounterValue value) {
        paddingValue = value;
    }
    internal FlaggedComponent GetRightEdge() {
        return rightEdge;
    }
    internal void SetRightEdge(FlaggedComponent value) {
        rightEdge = value;
    }
    internal FlaggedComponent GetTopEdge() {
        return topEdge;
    }
    internal void SetTopEdge(FlaggedComponent value) {
        topEdge = value;
    }
    internal FlaggedComponent GetBottomEdge() {
        return bottomEdge;
    }
    internal void SetBottomEdge(FlaggedComponent value) {
        bottomEdge = value;
    }
    internal FlaggedComponent GetCenterEdge() {
        return centerEdge;
    }
    internal void SetCenterEdge(FlaggedComponent value) {
        centerEdge = value;
    }
    public PropertyEntry2[] GetTablesA() {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        // Only the two strings are grouped under "UIE". They may be null and are passed through
        // unchanged.
        list.Add(new PropertyEntry2("UIE", "IntersectList", titleText, "peu"));
        list.Add(new PropertyEntry2("UIE", "ExcludeList", subtitleText, "peu"));
        // Every remaining row uses an empty group and takes its value from
        // __nb2dfcad3ec918b60dc5f01c8 on its field, so each of these fields must be non-null here.
        list.Add(new PropertyEntry2(string.Empty, "LineColor", widthValue.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "TextColor", heightValue.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "FillColor", offsetValue.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "BackColor", marginValue.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        // The padding counter sits between the left and right edges, so row order differs from
        // field declaration order; moving these lines changes the table layout.
        list.Add(new PropertyEntry2(string.Empty, "paddingtop", leftEdge.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "col_borderColor", paddingValue.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "col_solidLine", rightEdge.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "col_dashLine", topEdge.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "col_Antialias", bottomEdge.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        list.Add(new PropertyEntry2(string.Empty, "col_textHintingMode", centerEdge.__nb2dfcad3ec918b60dc5f01c8(), "peu"));
        return list.ToArray();
    }
    public ConfigNode2[] GetTablesB() {
        // The first three rows are built in the initializer, and the six null slots are filled by
        // index right after. All nine slots are non-null by the return, though the styles inside
        // them may be null.
        ConfigNode2[] obj = new ConfigNode2[9]
        {
            new ConfigNode2("ContentHandler", "Image", (IGlyphTables)fillStyle, "peu"),
            new ConfigNode2("ContentHandler", "Pen", (IGlyphTables)lineStyle, "peu"),
            new ConfigNode2("ContentHandler", "Brush", (IGlyphTables)borderStyle, "peu"),
            null,
            null,
            null,
            null,
            null,
            null
        };
        obj[3] = new ConfigNode2("ContentHandler", "Stroke", (IGlyphTables)shadowStyle, "peu");
        obj[4] = new ConfigNode2("ContentHandler", "matrix", (IGlyphTables)outlineStyle, "peu");
        obj[5] = new ConfigNode2("ContentHandler", "PathAdapter", (IGlyphTables)gradientStyle, "peu");
        obj[6] = new ConfigNode2("ContentHandler", "verticalengine", (IGlyphTables)textureStyle, "peu");
        obj[7] = new ConfigNode2("ContentHandler", "path", (IGlyphTables)patternStyle, "peu");
        // The last row differs from the others in both its group name and its tag.
        obj[8] = new ConfigNode2("pdf.barcode.contenthandler", "Segments", (IGlyphTables)imageStyle, "UIEF");
        return obj;
    }
}
