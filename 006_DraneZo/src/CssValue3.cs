/*
 * Abstract base for CSS values that pairs a numeric value type, fixed once by the constructor,
 * with text that subclasses supply through CSSText. Equals, GetHashCode and the == and !=
 * operators all compare just these two things, so separate instances with the same type and the
 * same text count as equal. ToString returns the text.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

/// <summary>
/// Represents CSS Value
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("CSSValue")]
[Scope(ElementKind.Object)]
internal abstract class CssValue3 : ObservableModel
{
    private readonly ushort _valueType;

    /// <summary>
    /// Returns CSS Text
    /// </summary>
    [Tag("cssText")]
    public abstract string CSSText
    {
        get; 
        set;
    }

    protected internal CssValue3(ushort type)
    {
        _valueType = type;
    }

    /// <summary>
    /// Returns Value Type
    /// </summary>
    [Tag("cssValueType")]
    
    public ushort CSSValueType
    {
        get { return _valueType; }
    }

    /// <summary>
    /// Returns CSS Text
    /// </summary>
    public override string ToString()
    {
        return this.CSSText;
    }

    public override Type GetDeclaredType()
    {
        return typeof(CssValue3);
    }

    /// <summary>
    /// Subclasses can override this to compare more. A null other is unequal, and the same instance
    /// is equal. Otherwise the value types must match and the texts must be equal under ordinal
    /// comparison.
    /// </summary>
    protected virtual bool IsEqualTo(CssValue3 other)
    {
        if ((object)other == null)
            return false;

        if ((object)this == (object)other)
            return true;

        return
            _valueType == other._valueType
            && string.Equals(CSSText, other.CSSText);
    }

    public override bool Equals(object obj)
    {
        return IsEqualTo(obj as CssValue3);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Hashes the same two fields that IsEqualTo compares, so equal values hash alike. A
            // null CSSText makes this throw.
            return (_valueType * 397) ^ this.CSSText.GetHashCode();
        }
    }

    public static bool operator ==(CssValue3 left, CssValue3 right)
    {
        // The reference check runs first, so two nulls are equal. A null left with a non-null
        // right is unequal. A null right reaches IsEqualTo, which returns false.
        if ((object)left == (object)right)
        {
            return true;
        }

        if (((object)left) == null)
        {
            return false;
        }

        return left.IsEqualTo(right);
    }

    public static bool operator !=(CssValue3 left, CssValue3 right)
    {
        return !(left == right);
    }
}
