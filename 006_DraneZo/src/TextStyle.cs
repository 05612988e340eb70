/*
 * A value type holding text style values resolved from a CSS style declaration. The color is
 * resolved first, stored on the options as extra state, and then passed into the resolution of
 * size, line width and offset. A copy constructor and per-field setters let callers derive
 * variants. Equals compares all ten fields, with names compared element by element, and
 * GetHashCode mixes the same ten fields by multiplying by 397 and XOR-ing each field in.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

/// <summary>
/// Contains resolved text style values.
/// </summary>
internal struct TextStyle : IEquatable<TextStyle>
{
    private CssValue mSize;
    private CssValue mLineWidth;
    private ReadOnlyCollection<string> mNames;
    private CssValue mColor;
    private string mText;
    private ScriptCode mAlignment;
    private CssValue mOffset;
    private Binding mMode;
    private StyleOption mOption;
    private StyleKind2 mKind;

    public TextStyle(NodeOptions options, IDocumentSession session, CssStyleDeclaration style)
    {
        mColor = NodeOptions.ResolveSizeValue(options, style);
        // Options receive the extra state built from the color before the remaining values are
        // resolved, so those resolutions see it.
        options.SetExtraState(NodeOptions.CreateExtraState(mColor, style));
        mKind = NodeOptions.GetStyleKind(style);
        mSize = CssValue.Resolve(style.GetValueByKey(ValueKind2.Size), options, mColor);
        mLineWidth = CssValue.Resolve(style.GetValueByKey(ValueKind2.LineWidth), options, mColor);
        // A resolved line width for which IsInteger(2) is true is replaced by the resolution of
        // CssLength3.Create(0.25f, 3).
        if (mLineWidth.IsInteger(2))
        {
            mLineWidth = CssValue.Resolve(CssLength3.Create(0.25f, 3), options, mColor);
        }

        // The Names value must be a CssValueList whose items are all CssPrimitiveValue, or the
        // casts throw. ToArray takes a snapshot of the strings.
        mNames = new ReadOnlyCollection<string>(((CssValueList)style.GetValueByKey(ValueKind2.Names)).Cast<CssPrimitiveValue>().Select((value) => value.GetStringValue()).ToArray());

        CssValue3 textValue = style.GetValueByKey(ValueKind2.Text);
        // The Inherit palette value takes the font name from the session's render state. This
        // requires the session to be a DocumentSession2 whose render state is an IFontCatalog2.
        // Any other value must be a CssPrimitiveValue.
        mText = textValue == ValueCatalog.Palette.Inherit
            ? ((IFontCatalog2)((DocumentSession2)session).GetRenderState()).GetFontName()
            : ((CssPrimitiveValue)textValue).GetStringValue();

        mAlignment = NodeOptions.ToScriptCode(style.GetValueByKey(ValueKind2.Alignment));
        mOffset = CssValue.Resolve(style.GetValueByKey(ValueKind2.Offset), options, mColor);
        mMode = NodeOptions.ToBinding(style.GetValueByKey(ValueKind2.Mode));
        mOption = NodeOptions.ToStyleOption(style.GetValueByKey(ValueKind2.Option));
    }

    /// <summary>
    /// Copies every field. The names collection reference is shared between the two instances, not
    /// duplicated.
    /// </summary>
    public TextStyle(TextStyle info)
    {
        this.mSize = info.mSize;
        this.mLineWidth = info.mLineWidth;
        this.mNames = info.mNames;
        this.mColor = info.mColor;
        this.mText = info.mText;
        this.mAlignment = info.mAlignment;
        this.mOffset = info.mOffset;
        this.mMode = info.mMode;
        this.mOption = info.mOption;
        this.mKind = info.mKind;
    }

    /// <summary>
    /// True only for Italic; IsKindTwo is true only for Oblique.
    /// </summary>
    internal bool IsKindOne()
    {
        return this.mKind == StyleKind2.Italic;
    }

    internal bool IsKindTwo()
    {
        return this.mKind == StyleKind2.Oblique;
    }

    internal CssValue GetColor()
    {
        return this.mColor;
    }

    internal void SetColor(CssValue value)
    {
        this.mColor = value;
    }

    internal CssValue GetSize()
    {
        return this.mSize;
    }

    internal void SetSize(CssValue value)
    {
        this.mSize = value;
    }

    internal CssValue GetLineWidth()
    {
        return this.mLineWidth;
    }

    internal void SetLineWidth(CssValue value)
    {
        this.mLineWidth = value;
    }

    internal ReadOnlyCollection<string> GetNames()
    {
        return this.mNames;
    }

    internal void SetNames(ReadOnlyCollection<string> value)
    {
        this.mNames = value;
    }

    internal string GetText()
    {
        return this.mText;
    }

    internal void SetText(string value)
    {
        this.mText = value;
    }

    internal ScriptCode GetAlignment()
    {
        return this.mAlignment;
    }

    internal void SetAlignment(ScriptCode value)
    {
        this.mAlignment = value;
    }

    internal CssValue GetOffset()
    {
        return this.mOffset;
    }

    internal void SetOffset(CssValue value)
    {
        this.mOffset = value;
    }

    internal Binding GetMode()
    {
        return this.mMode;
    }

    internal void SetMode(Binding value)
    {
        this.mMode = value;
    }

    internal StyleOption GetOption()
    {
        return this.mOption;
    }

    internal void SetOption(StyleOption value)
    {
        this.mOption = value;
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running value by 397 and XORs in the next field. A null text
        // contributes 0, and enums are cast to byte or int before mixing.
        int hashCode = this.mSize.ComputeHash() * 397;
        hashCode = (hashCode ^ this.mLineWidth.ComputeHash()) * 397;
        hashCode = ((hashCode ^ HashCombiner2.GetSequenceHash(this.mNames)) * 397 ^ this.mColor.ComputeHash()) * 397;

        return (((((hashCode ^ (this.mText != null ? this.mText.GetHashCode() : 0)) * 397 ^ (byte)this.mAlignment) * 397 ^ (byte)this.mKind) * 397 ^ (int)this.mOffset)
                * 397 ^ (int)this.mMode) * 397 ^ (byte)this.mOption;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // Null and any boxed value that is not a TextStyle return false before unboxing.
        if (!(obj is TextStyle))
        {
            return false;
        }

        return this.Equals((TextStyle)obj);
    }

    public bool Equals(TextStyle obj)
    {
        // Size and line width are compared first, and the other fields only if both match.
        // SequenceEqual throws when either names collection is null, as in a default-constructed
        // instance.
        if (this.mSize == obj.mSize
            && this.mLineWidth == obj.mLineWidth)
        {
            if (this.mNames.SequenceEqual(obj.mNames)
            && this.mColor == obj.mColor
            && string.Equals(this.mText, obj.mText)
            && this.mAlignment == obj.mAlignment
            && this.mOffset == obj.mOffset
            && this.mKind == obj.mKind
            && this.mMode == obj.mMode)
            {
                return this.mOption == obj.mOption;
            }
        }
        return false;
    }
}
