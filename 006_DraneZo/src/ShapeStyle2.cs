/*
 * Holds the fill, stroke, hover and focus settings of a shape as a value type. Each of the four
 * brushes is stored as a CachedResult obtained from the shared RwjSingleton cache, while the four
 * EndpointPair styles are kept as plain copies. Brush setters go back to the cache only when the
 * new value differs, and equality and hashing both cover all eight fields.
 */
using System;

internal struct ShapeStyle2 : IEquatable<ShapeStyle2>
{
    /// <summary>
    /// The brush fields hold cache wrappers rather than the ColorOffsetStyle values, so the getters
    /// unwrap them through GetValue.
    /// </summary>
    private CachedResult<ColorOffsetStyle> _fillBrush;
    private CachedResult<ColorOffsetStyle> _strokeBrush;
    private CachedResult<ColorOffsetStyle> _hoverBrush;
    private CachedResult<ColorOffsetStyle> _focusBrush;
    private EndpointPair _fillStyle;
    private EndpointPair _strokeStyle;
    private EndpointPair _hoverStyle;
    private EndpointPair _focusStyle;

    public ShapeStyle2(ColorOffsetStyle fillBrush, ColorOffsetStyle strokeBrush, ColorOffsetStyle hoverBrush, ColorOffsetStyle focusBrush,
        EndpointPair fillStyle, EndpointPair strokeStyle, EndpointPair hoverStyle, EndpointPair focusStyle)
    {
        // Every brush goes through the shared cache's Get, so equal brush values are represented
        // through that cache rather than stored directly.
        _fillBrush = RwjSingleton.GetShared().Get(fillBrush);
        _strokeBrush = RwjSingleton.GetShared().Get(strokeBrush);
        _hoverBrush = RwjSingleton.GetShared().Get(hoverBrush);
        _focusBrush = RwjSingleton.GetShared().Get(focusBrush);
        _fillStyle = fillStyle;
        _strokeStyle = strokeStyle;
        _hoverStyle = hoverStyle;
        _focusStyle = focusStyle;
    }

    /// <summary>
    /// The copy takes the other value's wrapper fields as they are and does not ask the cache
    /// again.
    /// </summary>
    public ShapeStyle2(ShapeStyle2 other)
    {
        _fillBrush = other._fillBrush;
        _strokeBrush = other._strokeBrush;
        _hoverBrush = other._hoverBrush;
        _focusBrush = other._focusBrush;
        _fillStyle = other._fillStyle;
        _strokeStyle = other._strokeStyle;
        _hoverStyle = other._hoverStyle;
        _focusStyle = other._focusStyle;
    }

    internal ColorOffsetStyle GetFillBrush()
    {
        return _fillBrush.GetValue();
    }

    internal void SetFillBrush(ColorOffsetStyle value)
    {
        // The cache lookup is skipped when the unwrapped current brush already equals the new one,
        // so setting the same value leaves the stored wrapper untouched; the other three brush
        // setters follow the same rule.
        if (!_fillBrush.GetValue().Equals(value))
        {
            _fillBrush = RwjSingleton.GetShared().Get(value);
        }
    }

    internal ColorOffsetStyle GetStrokeBrush()
    {
        return _strokeBrush.GetValue();
    }

    internal void SetStrokeBrush(ColorOffsetStyle value)
    {
        if (!_strokeBrush.GetValue().Equals(value))
        {
            _strokeBrush = RwjSingleton.GetShared().Get(value);
        }
    }

    internal ColorOffsetStyle GetHoverBrush()
    {
        return _hoverBrush.GetValue();
    }

    internal void SetHoverBrush(ColorOffsetStyle value)
    {
        if (!_hoverBrush.GetValue().Equals(value))
        {
            _hoverBrush = RwjSingleton.GetShared().Get(value);
        }
    }

    internal ColorOffsetStyle GetFocusBrush()
    {
        return _focusBrush.GetValue();
    }

    internal void SetFocusBrush(ColorOffsetStyle value)
    {
        if (!_focusBrush.GetValue().Equals(value))
        {
            _focusBrush = RwjSingleton.GetShared().Get(value);
        }
    }

    internal EndpointPair GetFillStyle()
    {
        return _fillStyle;
    }

    /// <summary>
    /// Style setters assign directly with no comparison or caching, as do the other three style
    /// setters.
    /// </summary>
    internal void SetFillStyle(EndpointPair value)
    {
        _fillStyle = value;
    }

    internal EndpointPair GetStrokeStyle()
    {
        return _strokeStyle;
    }

    internal void SetStrokeStyle(EndpointPair value)
    {
        _strokeStyle = value;
    }

    internal EndpointPair GetHoverStyle()
    {
        return _hoverStyle;
    }

    internal void SetHoverStyle(EndpointPair value)
    {
        _hoverStyle = value;
    }

    internal EndpointPair GetFocusStyle()
    {
        return _focusStyle;
    }

    internal void SetFocusStyle(EndpointPair value)
    {
        _focusStyle = value;
    }

    public override int GetHashCode()
    {
        // Seed 391, then each component is added and multiplied by 23, e.g. with a fill-brush hash
        // of 9 the first step gives (391 + 9) * 23 = 9200; large hashes wrap around under the
        // default unchecked int arithmetic.
        int hash = 391;
        hash = (hash + _fillBrush.GetHashCode()) * 23;
        hash = (hash + _strokeBrush.GetHashCode()) * 23;
        hash = (hash + _hoverBrush.GetHashCode()) * 23;
        hash = (hash + _focusBrush.GetHashCode()) * 23;
        hash = (hash + _fillStyle.ComputeHash()) * 23;
        hash = (hash + _strokeStyle.ComputeHash()) * 23;
        hash = (hash + _hoverStyle.ComputeHash()) * 23;
        // The last style's hash is added without a final multiplication.
        return hash + _focusStyle.ComputeHash();
    }

    public override bool Equals(object obj)
    {
        // A null object or any object that is not a boxed ShapeStyle2 compares unequal.
        if (obj == null)
        {
            return false;
        }
        if (obj is ShapeStyle2 other)
        {
            return Equals(other);
        }
        return false;
    }

    public bool Equals(ShapeStyle2 other)
    {
        // Brushes compare their cache wrappers and styles use MatchesPair, stopping at the first
        // mismatch; keep this field set in step with GetHashCode when fields are added.
        return _fillBrush.Equals(other._fillBrush)
            && _strokeBrush.Equals(other._strokeBrush)
            && _hoverBrush.Equals(other._hoverBrush)
            && _focusBrush.Equals(other._focusBrush)
            && _fillStyle.MatchesPair(other._fillStyle)
            && _strokeStyle.MatchesPair(other._strokeStyle)
            && _hoverStyle.MatchesPair(other._hoverStyle)
            && _focusStyle.MatchesPair(other._focusStyle);
    }
}
