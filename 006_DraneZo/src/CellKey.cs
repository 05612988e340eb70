/*
 * Gathers the layout-relevant values of a CSS declaration into a value type that can serve as a
 * dictionary key. The constructor reads column and row indexes, brush, layout, pen, style, margin,
 * label and a name-value list from the declaration. The list is kept through a wrapper obtained
 * from SharedInstanceHolder2, and GetValue unwraps it. Equality and hashing cover all nine fields,
 * so any field added to one of them must be added to the other for lookups to keep working.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Drawing;
struct CellKey : IEquatable<CellKey>
{
    short columnIndex;
    short rowIndex;
    CssValue brush;
    LayoutMode layout;
    CssValue pen;
    StyleKind style;
    RenderOptions9 margin;
    string label;
    CachedResult<NameValueList> value;
    /// <summary>
    /// Column and row come from primitive values read with unit code 1 and are cast to short, so
    /// fractions are truncated, e.g. 2.7 becomes 2.
    /// </summary>
    public CellKey(NodeOptions options, CssStyleDeclaration declaration)
    {
        this.columnIndex = (short)((CssPrimitiveValue)(object)declaration.GetValueByKey(ValueKind2.ColumnIndex)).GetFloatValue(1);
        this.rowIndex = (short)((CssPrimitiveValue)(object)declaration.GetValueByKey(ValueKind2.RowIndex)).GetFloatValue(1);
        this.brush = CssValue.Resolve(declaration.GetValueByKey(ValueKind2.Brush), options);
        this.layout = NodeOptions.ParseLayout(declaration);
        this.pen = NodeOptions.ParseLengthOrAuto(options, declaration);
        this.style = NodeOptions.ParseStyle(declaration);
        this.margin = NodeOptions.ParseWhiteSpace(declaration);
        CssValue3 labelValue = declaration.GetValueByKey(ValueKind2.Label);
        // The label stays null when the declaration holds the None palette entry; otherwise it is
        // the primitive's string value.
        this.label = labelValue != (CssValue3)ValueCatalog.Palette.None ? ((CssPrimitiveValue)(object)labelValue).GetStringValue() : null;
        this.value = SharedInstanceHolder2.GetInstance().Get(new NameValueList(declaration));
    }
    internal short GetColumnIndex()
    {
        return (this.columnIndex);
    }
    internal void SetColumnIndex(short a)
    {
        this.columnIndex = a;
    }
    internal short GetRowIndex()
    {
        return (this.rowIndex);
    }
    internal void SetRowIndex(short a)
    {
        this.rowIndex = a;
    }
    internal CssValue GetBrush()
    {
        return (this.brush);
    }
    internal void SetBrush(CssValue a)
    {
        this.brush = a;
    }
    internal LayoutMode GetLayout()
    {
        return (this.layout);
    }
    internal void SetLayout(LayoutMode a)
    {
        this.layout = a;
    }
    internal CssValue GetPen()
    {
        return (this.pen);
    }
    internal void SetPen(CssValue a)
    {
        this.pen = a;
    }
    internal StyleKind GetStyle()
    {
        return (this.style);
    }
    internal void SetStyle(StyleKind a)
    {
        this.style = a;
    }
    internal RenderOptions9 GetMargin()
    {
        return (this.margin);
    }
    internal void SetMargin(RenderOptions9 a)
    {
        this.margin = a;
    }
    internal string GetLabel()
    {
        return (this.label);
    }
    internal void SetLabel(string a)
    {
        this.label = a;
    }
    internal NameValueList GetValue()
    {
        return (this.value.GetValue());
    }
    /// <summary>
    /// The holder is asked for a new wrapper only when the list differs, so setting an equal list
    /// keeps the current wrapper.
    /// </summary>
    internal void SetValue(NameValueList a)
    {
        if (!this.value.GetValue().Equals(a))
        {
            this.value = SharedInstanceHolder2.GetInstance().Get(a);
        }
    }
    /// <summary>
    /// Each field is folded in by multiplying the running hash by 397 and XOR-ing the next field;
    /// the enum fields are cast to byte first, and a null label contributes 0.
    /// </summary>
    public override int GetHashCode()
    {
        return (((((((((this.columnIndex.GetHashCode() * 397 ^ this.rowIndex.GetHashCode()) * 397 ^ this.brush.GetHashCode()) * 397 ^ (byte)this.layout) * 397 ^ (byte)this.style) * 397 ^ this.pen.GetHashCode()) * 397 ^ (byte)this.margin) * 397 ^ (this.label != null ? this.label.GetHashCode() : 0)) * 397) ^ this.value.GetValue().GetHashCode());
    }
    /// <summary>
    /// Any non-null object that is not a CellKey, including a boxed value of another type, compares
    /// unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        object other = obj;
        if (other == null)
        {
            return (false);
        }
        if (!(other is CellKey))
        {
            return (false);
        }
        return (this.Equals((CellKey)obj));
    }
    public bool Equals(CellKey other)
    {
        // The list fields are compared as wrappers through object Equals, while the hash uses the
        // hash of the unwrapped list.
        return (this.columnIndex == other.columnIndex && this.rowIndex == other.rowIndex && this.brush == other.brush && this.layout == other.layout && this.style == other.style && this.pen == other.pen && this.margin == other.margin && string.Equals(this.label, other.label) && this.value.Equals((object)other.value));
    }
}
