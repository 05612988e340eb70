/*
 * Base for border style values that hold either a non-negative length or a keyword code for solid,
 * double or groove, with code 0 meaning the length form. Subclasses choose the form through the
 * three protected constructors. ValueText turns the stored form into CSS text for Serialize and
 * SerializeTo. Equality requires the same runtime type, code and length.
 */
using System;
using System.IO;

/// <summary>
/// Internal data structure type. Expresses only a structure.
/// Holds either a non-negative length or one of the supported line style keywords.
/// </summary>
internal abstract partial class BorderStyleValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>
{
    /// <summary>
    /// Code 0 doubles as the length form: GetValue and ValueText read m_none only under this code.
    /// </summary>
    private const byte PropSubForm_None = 0;
    private const byte PropSubForm_Solid = 1;
    private const byte PropSubForm_Double = 2;
    private const byte PropSubForm_Groove = 3;

    private readonly byte m_kind;
    private readonly NonNegativeLength m_none;

    protected BorderStyleValue()
    {
        m_kind = PropSubForm_None;
        m_none = NonNegativeLength.Zero;
    }


    /// <summary>
    /// Any byte is accepted here; a code above 3 still builds, but ValueText then throws.
    /// </summary>
    protected BorderStyleValue(byte kind)
    {
        m_kind = kind;
        m_none = NonNegativeLength.Zero;
    }


    protected BorderStyleValue(NonNegativeLength length)
    {
        m_kind = PropSubForm_None;
        m_none = length;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSerializable() => false;


    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind NodeKind() => ValueKind.Normal;


    public bool IsDefault
    {
        get
        {
            // Default means the length form with a zero length, which is what the parameterless
            // constructor produces; a keyword form is never default.
            if (m_kind == 0)
            {
                return m_none.IsZero();
            }

            return false;
        }
    }


    /// <summary>
    /// Only the three keyword codes count as valid, so any length form reports false, whether its
    /// length is zero or not.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsValid() => m_kind >= PropSubForm_Solid && m_kind <= PropSubForm_Groove;


    public NonNegativeLength GetValue()
    {
        // Keyword forms throw here instead of returning the zero length stored with them.
        if (m_kind == PropSubForm_None)
        {
            return m_none;
        }

        throw new InvalidOperationException(Strings.EnsureYourAreMakingCallToTheCorrectInstanceBorderStyleExpectedNone);
    }


    [System.Runtime.CompilerServices.SpecialName]
    public string ValueText()
    {
        switch (m_kind)
        {
            case PropSubForm_None:
                return m_none.GetLength().SerializeDefault();
            case PropSubForm_Solid:
                return CssConstants.Solid;
            case PropSubForm_Double:
                return CssConstants.Double;
            case PropSubForm_Groove:
                return CssConstants.Groove;
            default:
                throw new InvalidOperationException(String.Format(Strings.InternalErrUnreachableKind, m_kind));
        }
    }


    public string Serialize(ISerializationOptions options) => MarkupWriter.SerializeAttribute(PropertyName(), ValueText(), options);


    public void SerializeTo(ISerializationOptions options, TextWriter writer) => MarkupWriter.WriteAttribute(PropertyName(), ValueText(), options, writer);


    /// <summary>
    /// Multiplication binds tighter than ^, so this computes (kind hash * 397) XOR the length hash.
    /// For kind 1 and a length hash of 0, the result is 397.
    /// </summary>
    public override int GetHashCode() => m_kind.GetHashCode() * 397 ^ m_none.GetHashCode();


    public override bool Equals(object obj) => AreEqualObject(this, obj);

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => IsEqualTo(other);


    public bool IsEqualTo(IOptionalValue other) => AreEqualObject(this, (object) other);


    protected static bool AreEqualObject(BorderStyleValue left, object right)
    {
        if (!(right is BorderStyleValue))
        {
            return false;
        }

        return AreEqualValues(left, (BorderStyleValue) right);
    }


    protected static bool AreEqualValues(BorderStyleValue left, BorderStyleValue right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left == null || right == null)
        {
            return false;
        }

        // Runtime types must match exactly, so two different subclasses holding the same code and
        // length are unequal.
        if (left.GetType() != right.GetType())
        {
            return false;
        }

        // With matching codes, the lengths are compared as well. Keyword forms always hold
        // NonNegativeLength.Zero, so two equal keywords compare equal.
        if (left.m_kind == right.m_kind)
        {
            return left.m_none.Equals(right.m_none);
        }

        return false;
    }
}
