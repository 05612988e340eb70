/*
 * Script-facing HTML element node. It exposes attribute-backed string properties, a write-only
 * innerText that rebuilds the children, and geometry values derived from the computed style. It
 * also has add/remove pairs for fifty event handlers. Attribute properties go through
 * GetAttribute/SetAttribute, which delegate to Accessors and substitute a default when the
 * attribute is absent. Geometry reads the computed style from the element's state object obtained
 * via Accessors.GetState. OffsetWidth and OffsetHeight first try a style pixel value and fall back
 * to estimates built from text length, font size and recursive measurement of child boxes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

/// <summary>
/// HTML element node exposed to scripts.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLElement")]
[Scope(ElementKind.Html)]
internal partial class DomElement : Element6, IHasStyle2, IDomTree
{
    /// <summary>
    /// The base constructor runs first, so the node already has its name and owner document when
    /// Accessors.SetDisplayMode is applied with NameList.HtmlElement.
    /// </summary>
    internal DomElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        Accessors.SetDisplayMode(this, NameList.HtmlElement);
    }

    #region Attribute bindings

    /// <summary>
    /// Each binding below reads its attribute with an empty-string default, so scripts see ""
    /// rather than null when the attribute is absent. Setters pass the value straight to the string
    /// SetAttribute overload.
    /// </summary>
    [Tag("id")]
    public string Id { get { return GetAttribute(Config2.CatalogKeys.CatalogKey102, string.Empty); } set { SetAttribute(Config2.CatalogKeys.CatalogKey102, value); } }
    [Tag("title")]
    [Exposed]
    public string Title { get { return GetAttribute(Config2.CatalogKeys.CatalogKey101, string.Empty); } set { SetAttribute(Config2.CatalogKeys.CatalogKey101, value); } }
    [Tag("lang")]
    [Exposed]
    public string Lang { get { return GetAttribute(Config2.CatalogKeys.Lang, string.Empty); } set { SetAttribute(Config2.CatalogKeys.Lang, value); } }
    [Tag("dir")]
    [Exposed]
    public string Dir { get { return GetAttribute(Config2.CatalogKeys.Dir, string.Empty); } set { SetAttribute(Config2.CatalogKeys.Dir, value); } }
    [Tag("className")]
    [Exposed]
    public string ClassName { get { return GetAttribute(Config2.CatalogKeys.ClassName, string.Empty); } set { SetAttribute(Config2.CatalogKeys.ClassName, value); } }

    /// <summary>
    /// Replaces the children with text nodes, one line-break element per line end.
    /// </summary>
    [Tag("innerText")]
    internal string InnerText { set { Node4.ReplaceChildrenWith(BuildTextFragment(this.OwnerDocument, value), this); } }

    #endregion

    #region Rendering geometry

    /// <summary>
    /// A style pixel value wins only when it rounds to more than 0. A zero, negative or non-length
    /// value falls through to EstimateOffsetWidth.
    /// </summary>
    public int OffsetWidth { get { var width = GetPixelProperty(StringDecoder2.GetString(1580724628)); if (width > 0) { return width; } return EstimateOffsetWidth(); } }
    /// <summary>
    /// Same shape as OffsetWidth: a positive style pixel value is returned as is, otherwise
    /// EstimateOffsetHeight supplies the value.
    /// </summary>
    [Tag("offsetHeight")]
    public int OffsetHeight { get { var height = GetPixelProperty(StringDecoder2.GetString(1580725828)); if (height > 0) { return height; } return EstimateOffsetHeight(); } }

    /// <summary>
    /// Fallback for offsetWidth when no explicit width is set.
    /// </summary>
    private int EstimateOffsetWidth()
    {
        // TextContent covers all descendant text, so an element whose only content is child
        // elements with no text estimates to 0.
        var text = this.TextContent;
        if (string.IsNullOrEmpty(text)) { return 0; }

        // The estimate is produced only when this computed property matches the expected value,
        // compared case-insensitively. Any other value gives 0.
        var style = GetCurrentStyle();
        if (!string.Equals(style.GetPropertyValue(StringDecoder2.GetString(1580724648)), StringDecoder2.GetString(1580698672), StringComparison.OrdinalIgnoreCase)) { return 0; }

        // The tag name is compared with ordinal, case-sensitive equality. For that tag the width
        // is a flat per-character guess: 10 characters at a 16px font give ceil(10 * 16 * 0.45) =
        // 72.
        if (this.TagName == StringDecoder2.GetString(1580393503))
        {
            double fontSize = GetFontSizePixels(style);
            return (int)Math.Ceiling(text.Length * fontSize * 0.45);
        }

        // Any exception from the recursive measurement is swallowed, and the method then returns 0
        // rather than propagating the error.
        try
        {
            double width = MeasureElementWidth(this);
            // A measured width of 0 or less is not returned. Control falls to the final return 0,
            // so the result is always 0 or a rounded-up positive width.
            if (width > 0d) { return (int)Math.Ceiling(width); }
        }
        catch (Exception) { }

        return 0;
    }

    /// <summary>
    /// Sums the horizontal box edges of an element and the measured widths of its
    /// text runs and child elements. Hidden elements measure 0.
    /// </summary>
    private double MeasureElementWidth(Element6 element)
    {
        // Each level of the recursion reads its own computed style, so box edges and text
        // measurement use the style of the element being measured.
        var style = ((IResourceHandle)Accessors.GetState(element)).GetComputedStyle();
        // The check on this property, together with the two display values tested next, makes the
        // whole subtree contribute 0, children included.
        if (string.Equals(style.GetPropertyValue(StringDecoder2.GetString(1580726235)), StringDecoder2.GetString(1580699529), StringComparison.OrdinalIgnoreCase)) { return 0d; }

        string display = style.GetPropertyValue(StringDecoder2.GetString(1580724516));
        if (string.Equals(display, StringDecoder2.GetString(1580698659), StringComparison.OrdinalIgnoreCase) || string.Equals(display, StringDecoder2.GetString(1580457781), StringComparison.OrdinalIgnoreCase)) { return 0d; }

        // Box edges are counted once per element, and child widths are added on top. Nested
        // elements therefore accumulate their own edges as the recursion unwinds.
        double width = GetHorizontalBoxEdges(style);
        foreach (Node4 child in element.ChildNodes)
        {
            // Node type 3 is a text node. Its text is normalised with the regex replacement and
            // trimmed before measuring, and a null TextContent is treated as empty. The text is
            // measured with the parent element's style.
            if (child.NodeType == 3)
            {
                width += MeasureTextWidth(Regex.Replace(child.TextContent ?? string.Empty, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615)).Trim(), style);
            }
            else if ((object)child is Element6 childElement)
            {
                // Nodes that are neither text nor Element6, such as comments, add nothing to the
                // width.
                width += MeasureElementWidth(childElement);
            }
        }

        return width;
    }

    /// <summary>
    /// Sum of the horizontal edge lengths (e.g. padding, border) given in pixel units.
    /// </summary>
    private static double GetHorizontalBoxEdges(ICssStyleDeclaration style)
    {
        double total = 0d;
        // Six properties are summed. A property that is missing or not a primitive value is
        // skipped.
        foreach (string property in new string[] { StringDecoder2.GetString(1580725964), StringDecoder2.GetString(1580725982), StringDecoder2.GetString(1580692177), StringDecoder2.GetString(1580692217), StringDecoder2.GetString(1580724566), StringDecoder2.GetString(1580724579) })
        {
            var value = style.GetPropertyCssValue(property) as CssPrimitiveValue;
            if (value == null) { continue; }
            ushort type = value.PrimitiveType;
            // Only primitive types 5 through 9 count, each converted with GetFloatValue(5). For
            // example, edges of 2 and 3 with the other four absent give 5. Other unit types
            // contribute nothing.
            if (type >= 5 && type <= 9) { total += value.GetFloatValue(5); }
        }
        return total;
    }

    /// <summary>Returns an int font weight, defaulting to 400.</summary>
    private static int GetFontWeight(ICssStyleDeclaration style)
    {
        string weight = style.GetPropertyValue(StringDecoder2.GetString(1580726202));
        // Either of the two keyword values maps to 700. Any other value is tried as an
        // invariant-culture integer, so "600" gives 600, and anything unparseable falls back to
        // 400.
        if (string.Equals(weight, StringDecoder2.GetString(1580697670), StringComparison.OrdinalIgnoreCase) || string.Equals(weight, StringDecoder2.GetString(1580410341), StringComparison.OrdinalIgnoreCase)) { return 700; }
        int parsed;
        if (int.TryParse(weight, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed)) { return parsed; }
        return 400;
    }

    private int EstimateOffsetHeight()
    {
        var text = this.TextContent;
        // The height estimate applies only to the same tag tested in EstimateOffsetWidth, compared
        // case-sensitively, and only when the element has text. Every other element estimates to
        // 0.
        if (this.TagName != StringDecoder2.GetString(1580393503) || string.IsNullOrEmpty(text)) { return 0; }

        var style = GetCurrentStyle();
        if (!string.Equals(style.GetPropertyValue(StringDecoder2.GetString(1580724648)), StringDecoder2.GetString(1580698672), StringComparison.OrdinalIgnoreCase)) { return 0; }

        // Height is the font size rounded up, a one-line guess: a 13.3px font gives 14.
        return (int)Math.Ceiling(GetFontSizePixels(style));
    }

    private ICssStyleDeclaration GetCurrentStyle()
    {
        // The state object from Accessors.GetState must implement IResourceHandle. Otherwise the
        // cast throws InvalidCastException.
        ICssStyleDeclaration style = ((IResourceHandle)Accessors.GetState(this)).GetComputedStyle();
        return style;
    }

    private static double GetFontSizePixels(ICssStyleDeclaration style)
    {
        var fontSize = style.GetPropertyCssValue(StringDecoder2.GetString(1580726158)) as CssPrimitiveValue;
        // A missing or non-primitive font-size defaults to 16 pixels. Primitive type 4 and any
        // unlisted type also give 16.
        if (fontSize == null) { return 16; }
        switch (fontSize.PrimitiveType)
        {
            case 5: return fontSize.GetFloatValue(5);
            // Dividing by 3/4 scales up by a third, so 12 gives 16 pixels.
            case 9: return (fontSize.GetFloatValue(9) / (3.0 / 4)); // pt
            // Type 3 is treated as a multiple of a 16-pixel base: 1.5 gives 24.
            case 3: return fontSize.GetFloatValue(3) * 16;
            // Types 6, 7 and 8 are not scaled here but read through GetFloatValue(5), leaving the
            // conversion to the value object.
            case 6: case 7: case 8: return (fontSize.GetFloatValue(5));
            case 4: return 16;
            default: return 16;
        }
    }

    private int GetPixelProperty(string property)
    {
        var value = ((IResourceHandle)Accessors.GetState(this)).GetComputedStyle().GetPropertyCssValue(property) as CssPrimitiveValue;
        if (value == null) { return 0; }
        ushort type = value.PrimitiveType;
        // Types 3 and 5 to 9 are accepted and read through GetFloatValue(5), then rounded with
        // Math.Round's default to-even rule: 12.5 gives 12 and 13.5 gives 14. Other types give 0,
        // which the offset getters treat as "no explicit size".
        if (type == 3 || (type >= 5 && type <= 9)) { return (int)Math.Round((double)value.GetFloatValue(5)); }
        return 0;
    }

    #endregion

    #region Typed-attribute helpers

    /// <summary>
    /// The int and float overloads use ToString() with the current thread culture, so the stored
    /// text follows that culture's number format.
    /// </summary>
    internal void SetAttribute(NullableText name, int value) { Accessors.SetAttribute(this, name, value.ToString()); }
    internal void SetAttribute(NullableText name, float value) { Accessors.SetAttribute(this, name, value.ToString()); }
    /// <summary>
    /// Booleans are stored as bool.TrueString or bool.FalseString ("True"/"False").
    /// </summary>
    internal void SetAttribute(NullableText name, bool value) { Accessors.SetAttribute(this, name, value ? bool.TrueString : bool.FalseString); }
    internal void SetAttribute(NullableText name, string value) { Accessors.SetAttribute(this, name, value); }

    /// <summary>
    /// The default replaces only a null result. An attribute present with an empty value comes back
    /// as "", not as the default.
    /// </summary>
    internal string GetAttribute(NullableText name, string defaultValue) { return Accessors.GetAttribute(this, name) ?? defaultValue; }

    internal T FindAncestor<T>() where T : class
    {
        // Starts at the parent, so this element itself is never returned. The nearest matching
        // ancestor wins, and null means none matched up to the root.
        for (var cur = this.ParentElement; cur != null; cur = cur.ParentElement) { if (cur is T match) return match; }
        return default(T);
    }

    internal T FindChild<T>() where T : class
    {
        // Only direct element children are checked, in document order. Deeper descendants and
        // non-element nodes are not visited.
        for (var cur = this.FirstElementChild; cur != null; cur = cur.NextElementSibling) { if (cur is T match) return match; }
        return default(T);
    }

    /// <summary>Returns 0-based index of this node in <paramref name="collection"/>, or -1.</summary>
    internal int IndexIn(HtmlCollection collection)
    {
        // The index counts entries as they are enumerated. A null entry met before a match ends
        // the search with -1, even if this element appears later.
        IEnumerator<Element6> enumerator = collection.GetEnumerator();
        int index = -1;
        while (enumerator.MoveNext())
        {
            if (enumerator.Current == null) { return -1; }
            index++;
            // Matching uses Equals on the collection's entry, so the result depends on Element6's
            // equality, not necessarily on reference identity.
            if (enumerator.Current.Equals(this)) { return index; }
        }
        return -1;
    }

    /// <summary>
    /// Splits the text at line ends into text nodes separated by line-break elements.
    /// </summary>
    private DocumentFragmentNode BuildTextFragment(DomDocument document, string text)
    {
        var fragment = document.CreateDocumentFragment();
        int index = 0;
        // Worked trace for "a\r\nb": the text node "a", then one line-break element, then the text
        // node "b". An empty string yields an empty fragment.
        while (index < text.Length)
        {
            string line = string.Empty;
            char current = text[index];
            // Collects characters up to the next line end. When the last character is consumed,
            // index reaches text.Length and current keeps that last character. The index checks
            // that follow stop it being treated as a line end.
            while (index < text.Length && (current != '\r' && current != '\n'))
            {
                line += current;
                index++;
                if (index < text.Length) { current = text[index]; }
            }
            // Blank lines create no text node, but their line end still emits a line-break
            // element. So "\n\n" yields two elements and no text.
            if (!StringSlices.IsBlank(line))
            {
                fragment.AppendChild(document.CreateTextNode(line));
            }
            if (index < text.Length)
            {
                if (current == '\r' || current == '\n')
                {
                    // A "\r\n" pair is consumed as one line end, so it produces a single element.
                    // A lone '\r' or '\n' also produces one.
                    if (index + 1 < text.Length && current == '\r' && text[index + 1] == '\n') { index++; }
                    index++;
                    fragment.AppendChild(document.CreateElement(Config2.ActionKeys.ActionNames.ActionName065));
                }
            }
        }
        return fragment;
    }

    /// <summary>
    /// The declaration comes from the element's state object, cast to IResourceScope. A state
    /// object without that interface throws InvalidCastException.
    /// </summary>
    public ICssStyleDeclaration Style { get { return ((IResourceScope)Accessors.GetState(this)).GetDocument(); } }

    #endregion

    #region Event handler registration

    /// <summary>
    /// Each Add/Remove pair shares one event name and always passes false as the third argument. A
    /// handler is removed only by the matching Remove method, with the same delegate.
    /// </summary>
    public void AddListener01(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435372), handler, false); }
    public void RemoveListener01(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435372), handler, false); }
    public void AddListener02(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435360), handler, false); }
    public void RemoveListener02(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435360), handler, false); }
    public void AddListener03(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435381), handler, false); }
    public void RemoveListener03(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435381), handler, false); }
    public void AddListener04(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435016), handler, false); }
    public void RemoveListener04(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435016), handler, false); }
    public void AddListener05(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435038), handler, false); }
    public void RemoveListener05(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435038), handler, false); }
    public void AddListener06(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435045), handler, false); }
    public void RemoveListener06(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435045), handler, false); }
    public void AddListener07(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435064), handler, false); }
    public void RemoveListener07(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435064), handler, false); }
    public void AddListener08(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580434956), handler, false); }
    public void RemoveListener08(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580434956), handler, false); }
    public void AddListener09(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580434972), handler, false); }
    public void RemoveListener09(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580434972), handler, false); }
    /// <summary>
    /// The pairs continue the same pattern. Only the event name string differs between them.
    /// </summary>
    public void AddListener10(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580434989), handler, false); }
    public void RemoveListener10(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580434989), handler, false); }
    public void AddListener11(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435000), handler, false); }
    public void RemoveListener11(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435000), handler, false); }
    public void AddListener12(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435150), handler, false); }
    public void RemoveListener12(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435150), handler, false); }
    public void AddListener13(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580488331), handler, false); }
    public void RemoveListener13(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580488331), handler, false); }
    public void AddListener14(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435138), handler, false); }
    public void RemoveListener14(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435138), handler, false); }
    public void AddListener15(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580592362), handler, false); }
    public void RemoveListener15(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580592362), handler, false); }
    public void AddListener16(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435158), handler, false); }
    public void RemoveListener16(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435158), handler, false); }
    public void AddListener17(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435172), handler, false); }
    public void RemoveListener17(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435172), handler, false); }
    public void AddListener18(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435194), handler, false); }
    public void RemoveListener18(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435194), handler, false); }
    public void AddListener19(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435083), handler, false); }
    public void RemoveListener19(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435083), handler, false); }
    /// <summary>
    /// Adding the same handler through two different pairs registers it under two separate event
    /// names, and each must be removed through its own pair.
    /// </summary>
    public void AddListener20(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435103), handler, false); }
    public void RemoveListener20(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435103), handler, false); }
    public void AddListener21(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435088), handler, false); }
    public void RemoveListener21(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435088), handler, false); }
    public void AddListener22(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580435107), handler, false); }
    public void RemoveListener22(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580435107), handler, false); }
    public void AddListener23(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433742), handler, false); }
    public void RemoveListener23(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433742), handler, false); }
    public void AddListener24(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433758), handler, false); }
    public void RemoveListener24(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433758), handler, false); }
    public void AddListener25(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433774), handler, false); }
    public void RemoveListener25(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433774), handler, false); }
    public void AddListener26(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433785), handler, false); }
    public void RemoveListener26(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433785), handler, false); }
    public void AddListener27(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433672), handler, false); }
    public void RemoveListener27(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433672), handler, false); }
    public void AddListener28(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433688), handler, false); }
    public void RemoveListener28(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433688), handler, false); }
    public void AddListener29(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433705), handler, false); }
    public void RemoveListener29(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433705), handler, false); }
    public void AddListener30(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433721), handler, false); }
    public void RemoveListener30(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433721), handler, false); }
    /// <summary>
    /// As above: fixed event name, third argument false, no other logic in the method.
    /// </summary>
    public void AddListener31(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580372642), handler, false); }
    public void RemoveListener31(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580372642), handler, false); }
    public void AddListener32(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580658565), handler, false); }
    public void RemoveListener32(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580658565), handler, false); }
    public void AddListener33(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433886), handler, false); }
    public void RemoveListener33(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433886), handler, false); }
    public void AddListener34(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433875), handler, false); }
    public void RemoveListener34(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433875), handler, false); }
    public void AddListener35(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433889), handler, false); }
    public void RemoveListener35(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433889), handler, false); }
    public void AddListener36(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433910), handler, false); }
    public void RemoveListener36(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433910), handler, false); }
    public void AddListener37(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580486689), handler, false); }
    public void RemoveListener37(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580486689), handler, false); }
    public void AddListener38(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433793), handler, false); }
    public void RemoveListener38(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433793), handler, false); }
    public void AddListener39(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580681050), handler, false); }
    public void RemoveListener39(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580681050), handler, false); }
    /// <summary>
    /// As above: fixed event name, third argument false, no other logic in the method.
    /// </summary>
    public void AddListener40(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433812), handler, false); }
    public void RemoveListener40(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433812), handler, false); }
    public void AddListener41(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433835), handler, false); }
    public void RemoveListener41(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433835), handler, false); }
    public void AddListener42(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580487058), handler, false); }
    public void RemoveListener42(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580487058), handler, false); }
    public void AddListener43(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580633946), handler, false); }
    public void RemoveListener43(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580633946), handler, false); }
    public void AddListener44(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433849), handler, false); }
    public void RemoveListener44(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433849), handler, false); }
    public void AddListener45(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580486674), handler, false); }
    public void RemoveListener45(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580486674), handler, false); }
    public void AddListener46(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433487), handler, false); }
    public void RemoveListener46(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433487), handler, false); }
    public void AddListener47(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433501), handler, false); }
    public void RemoveListener47(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433501), handler, false); }
    public void AddListener48(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433516), handler, false); }
    public void RemoveListener48(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433516), handler, false); }
    public void AddListener49(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433507), handler, false); }
    public void RemoveListener49(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433507), handler, false); }
    /// <summary>
    /// The final pair follows the same rule. Any new pair must use the same name in its Add and
    /// Remove calls for removal to take effect.
    /// </summary>
    public void AddListener50(StateChangedHandler handler) { AddEventHandler(StringDecoder2.GetString(1580433420), handler, false); }
    public void RemoveListener50(StateChangedHandler handler) { RemoveEventHandler(StringDecoder2.GetString(1580433420), handler, false); }

    #endregion
}
