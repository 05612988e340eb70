/// <summary>
/// Holds seven ComparableValue measurements and an Options value, read from one CSS style
/// declaration for a chart series, and compares sets by value. The constructor fills every field
/// once from the style; after that, the getters and setters read or replace single fields. Equals
/// and GetHashCode both cover all eight fields. Two sets with the same resolved values therefore
/// compare equal and hash alike, as long as ComparableValue and Options keep their own == and hash
/// codes consistent.
/// </summary>
internal struct StyleSet3 : System.IEquatable<StyleSet3>
{
    private ComparableValue _top;
    private ComparableValue _right;
    private ComparableValue _bottom;
    private ComparableValue _left;
    private ComparableValue _startCap;
    private ComparableValue _endCap;
    private ComparableValue _offset;
    private Options _options;

    public StyleSet3(ChartSeries series, CssStyleDeclaration style)
    {
        _top = ComparableValue.FromCss(style.GetValue(ValueKind3.Top), series, true);
        _right = ComparableValue.FromCss(style.GetValue(ValueKind3.Right), series, true);
        _bottom = ComparableValue.FromCss(style.GetValue(ValueKind3.Bottom), series, true);
        _left = ComparableValue.FromCss(style.GetValue(ValueKind3.Left), series, true);
        // A left value for which IsUnit(1) holds is replaced with ComparableValue.Zero. Only left
        // and end cap are treated this way.
        if (_left.IsUnit(1)) _left = ComparableValue.Zero;
        _startCap = ComparableValue.FromCss(style.GetValue(ValueKind3.StartCap), series, true);
        _endCap = ComparableValue.FromCss(style.GetValue(ValueKind3.EndCap), series, true);
        if (_endCap.IsUnit(1)) _endCap = ComparableValue.Zero;
        // Offset is the only value read without the third true argument.
        _offset = ComparableValue.FromCss(style.GetValue(ValueKind3.Offset), series);
        _options = ChartSeries.GetOptions(style);
    }
    internal ComparableValue GetTop()
    {
        return _top;
    }
    /// <summary>
    /// Because this is a struct, setting a field on a copy, such as a value returned from a method,
    /// leaves the original unchanged.
    /// </summary>
    internal void SetTop(ComparableValue a)
    {
        _top = a;
    }
    internal ComparableValue GetRight()
    {
        return _right;
    }
    internal void SetRight(ComparableValue a)
    {
        _right = a;
    }
    internal ComparableValue GetBottom()
    {
        return _bottom;
    }
    internal void SetBottom(ComparableValue a)
    {
        _bottom = a;
    }
    internal ComparableValue GetLeft()
    {
        return _left;
    }
    internal void SetLeft(ComparableValue a)
    {
        _left = a;
    }
    internal ComparableValue GetStartCap()
    {
        return _startCap;
    }
    internal void SetStartCap(ComparableValue a)
    {
        _startCap = a;
    }
    internal ComparableValue GetEndCap()
    {
        return _endCap;
    }
    internal void SetEndCap(ComparableValue a)
    {
        _endCap = a;
    }
    internal ComparableValue GetOffset()
    {
        return _offset;
    }
    internal void SetOffset(ComparableValue a)
    {
        _offset = a;
    }
    internal Options GetOptions()
    {
        return _options;
    }
    internal void SetOptions(Options a)
    {
        _options = a;
    }
    public override int GetHashCode()
    {
        // The hash starts at 391. For each of the first seven fields it adds that field's hash and
        // multiplies by 23. Options is added last without a multiply, and overflow wraps in the
        // default unchecked context.
        int hash = 391;
        hash = (hash + _top.GetHashCode()) * 23;
        hash = (hash + _right.GetHashCode()) * 23;
        hash = (hash + _bottom.GetHashCode()) * 23;
        hash = (hash + _left.GetHashCode()) * 23;
        hash = (hash + _startCap.GetHashCode()) * 23;
        hash = (hash + _endCap.GetHashCode()) * 23;
        hash = (hash + _offset.GetHashCode()) * 23;
        hash = (hash + _options.GetHashCode());
        return hash;
    }

    public override bool Equals(object obj)
    {
        // Null and objects of any other type are unequal; a boxed StyleSet3 is unboxed and
        // compared field by field.
        if (obj == null) return false;

        if (obj is StyleSet3)
            return Equals((StyleSet3)obj);
        return false;
    }
    public bool Equals(StyleSet3 other)
    {
        // This uses the == operators of ComparableValue and Options, not their Equals methods.
        return _top == other._top && _right == other._right && _bottom == other._bottom &&
               _left == other._left && _startCap == other._startCap && _endCap == other._endCap &&
               _offset == other._offset && _options == other._options;
    }
}
