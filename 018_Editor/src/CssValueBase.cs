/*
 * Base for values that pair a kind byte with a BorderSpacing. Kind 0 means the spacing itself is
 * the value, and kinds 1 to 3 stand for the global keywords Inherit, Initial and Unset.
 * GetValueText picks either the spacing's own serialization or a resolved keyword by kind, and
 * Serialize and SerializeTo write it under the name from GetName. Subclasses supply IsSameKind and
 * Equals(IOptionalValue), and the protected AreEqual and AreSameValue helpers let them compare
 * runtime type, kind and spacing.
 */
using System;
using System.IO;

internal abstract partial class CssValueBase : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>
{
    protected readonly byte kind;

    protected readonly BorderSpacing value;

    protected abstract bool IsSameKind(CssValueBase other);

    public abstract bool Equals(IOptionalValue other);

    protected CssValueBase()
    {
        this.kind = 0;
        this.value = BorderSpacing.Default;
    }

    protected CssValueBase(byte kind, BorderSpacing value)
    {
        this.kind = kind;
        this.value = value;
    }

    public bool IsSerializable() => false;

    public ValueKind GetDataType() => ValueKind.BorderSpacing;

    /// <summary>
    /// Requires both kind 0 and a zero spacing, so a keyword kind is never default.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            if (this.kind == 0)
            {
                return this.value.IsZero();
            }

            return false;
        }
    }

    /// <summary>
    /// True only for the keyword kinds above 0, so a concrete spacing (kind 0) reports false here.
    /// </summary>
    public bool HasValue() => this.kind > 0;

    public bool IsDefaultKind()
    {
        return this.kind == 0;
    }

    /// <summary>
    /// Throws for keyword kinds, which carry only BorderSpacing.Default and no real spacing.
    /// </summary>
    public BorderSpacing GetDefaultValue()
    {
        if (!this.IsDefaultKind())
        {
            throw new InvalidOperationException(StringResolver.Resolve(-1069120211));
        }

        return value;
    }

    public string GetValueText()
    {
        switch (kind)
        {
            case 0:
                return value.Serialize();
            case 1:
                return StringResolver.Resolve(-1069031508);
            case 2:
                return StringResolver.Resolve(-1069031580);
            case 3:
                return StringResolver.Resolve(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), kind));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(GetName(), GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(GetName(), GetValueText(), options, writer);
    }

    public override int GetHashCode()
    {
        // Multiplication binds before XOR. For example, kind 1 with a spacing hash of 5 gives 397
        // XOR 5, which is 392. Equal values share kind and spacing, so their hashes match.
        return kind.GetHashCode() * 397 ^ value.GetHashCode();
    }

    /// <summary>
    /// Null and any object that is not a CssValueBase give false before AreSameValue runs.
    /// </summary>
    protected static bool AreEqual(CssValueBase first, object other)
    {
        if (!(other is CssValueBase second))
        {
            return false;
        }

        return AreSameValue(first, second);
    }

    protected static bool AreSameValue(CssValueBase first, CssValueBase second)
    {
        if ((object)first == second)
        {
            return true;
        }

        if (first == null || second == null)
        {
            return false;
        }

        // Two different subclasses with the same kind and spacing are still unequal.
        if (first.GetType() != second.GetType())
        {
            return false;
        }

        if (first.kind == second.kind)
        {
            return first.value.Equals(second.value);
        }

        return false;
    }
}
