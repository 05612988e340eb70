using System.Collections.Generic;

using System;
using System.IO;
using System.Text;

/// <summary>
/// Represents the 'counter-increment' property.
/// </summary>
internal sealed class ListLabelValue
    : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<ListLabelValue>
{
    /// <summary>
    /// Gets the name of the CSS property.
    /// </summary>
    public const string Name = "counter-increment";

    /// <summary>
    /// Kind codes. IsDefined checks the range INHERIT..UNSET, so the three keyword kinds must keep
    /// consecutive values with INHERIT lowest and UNSET highest.
    /// </summary>
    private const byte DEFAULT = 0;
    private const byte VALUE = 1;
    private const byte INHERIT = 2;
    private const byte INITIAL = 3;
    private const byte UNSET = 4;

    /// <summary>
    /// No keyword.
    /// </summary>
    public static readonly ListLabelValue Default = new ListLabelValue(DEFAULT, null);
    /// <summary>
    /// Instructs to inherit.
    /// </summary>
    public static readonly ListLabelValue Inherit = new ListLabelValue(INHERIT, null);
    /// <summary>
    /// Instructs to initialize.
    /// </summary>
    public static readonly ListLabelValue Initial = new ListLabelValue(INITIAL, null);
    /// <summary>
    /// Instructs to unset.
    /// </summary>
    public static readonly ListLabelValue Unset = new ListLabelValue(UNSET, null);

    readonly byte Kind;
    readonly List<Identifier3> Counters;

    /// <summary>
    /// The keyword instances pass null counters. Only the VALUE kind, built by the factories below,
    /// carries a list.
    /// </summary>
    private ListLabelValue(byte kind, List<Identifier3> counters)
    {
        Kind = kind;
        Counters = counters;
    }

    /// <summary>
    /// Gets the name of the property.
    /// </summary>
    public string PropertyName => Name;

    /// <summary>
    /// Gets if the value is serializable.
    /// </summary>
    public bool IsSerializable => false;

    /// <summary>
    /// Gets the kind of the value.
    /// </summary>
    public ValueKind ValueKind => default(ValueKind);

    /// <summary>
    /// Gets if the value is the default.
    /// </summary>
    public Boolean IsDefault => Kind == DEFAULT;

    /// <summary>
    /// Gets if the value is defined.
    /// </summary>
    public Boolean IsDefined => Kind >= INHERIT && Kind <= UNSET;

    /// <summary>
    /// Gets the CSS text representation of the value.
    /// </summary>
    public String CssText
    {
        get
        {
            switch (Kind)
            {
                case DEFAULT:
                    return "none";

                case VALUE:
                    var sb = new StringBuilder();
                    // Counters are joined with single spaces and the last one is appended after
                    // the loop, so counters a and b give "a b" with no trailing space.
                    // FromCounters rejects an empty list, which keeps Counters[Count - 1] in
                    // range.
                    for (var i = 0; i < Counters.Count - 1; i++)
                    {
                        var c = Counters[i];
                        sb.Append($@"{c} ");
                    }
                    sb.Append(Counters[Counters.Count - 1].ToString());
                    return sb.ToString();

                case INHERIT:
                    return "inherit";

                case INITIAL:
                    return "initial";

                case UNSET:
                    return "unset";

                default:
                    throw new InvalidOperationException(string.Format("Unknown kind: {0}.", Kind));
            }
        }
    }

    /// <summary>
    /// Returns a string that represents the rule.
    /// </summary>
    /// <param name="options">The serialization options.</param>
    /// <returns>The string.</returns>
    public String Serialize(ISerializationOptions options) => MarkupWriter.SerializeAttribute(Name, CssText, options);

    /// <summary>
    /// Writes the string representation of the rule.
    /// </summary>
    /// <param name="options">The serialization options.</param>
    /// <param name="formatter">The writer to use.</param>
    public void SerializeTo(ISerializationOptions options, TextWriter formatter) => MarkupWriter.WriteAttribute(Name, CssText, options, formatter);

    /// <summary>
    /// Gets a list that represents the list of counters.
    /// </summary>
    public List<Identifier3> GetCounters()
    {
        if (Counters == null)
        {
            // Only VALUE instances hold counters. The keyword values have none to return.
            throw new InvalidOperationException(Resource.ValueUndefined);
        }

        return Counters;
    }

    private static bool IsEqualTo(ListLabelValue a, ListLabelValue b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        if (ReferenceEquals(b, null))
        {
            return false;
        }
        if (a is null)
        {
            return false;
        }

        // Kind is compared first, then the count, then each counter by position. The same counters
        // in a different order are therefore unequal.
        if (a.Kind != b.Kind || a.Counters.Count != b.Counters.Count)
        {
            return false;
        }

        for (int i = 0; i < a.Counters.Count; i++)
        {
            if (!a.Counters[i].Equals((b.Counters[i])))
            {
                return false;
            }
        }

        return true;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => Equals((object)other);
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public bool Equals(ListLabelValue other) => IsEqualTo(this, other);

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    public override bool Equals(object other)
    {
        if (other is null)
        {
            return false;
        }

        // A non-null object of another type becomes null here, and IsEqualTo then returns false.
        var c = other as ListLabelValue;
        return IsEqualTo(this, c);
    }

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    public static bool operator ==(ListLabelValue left, ListLabelValue right) => IsEqualTo(left, right);

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    public static bool operator !=(ListLabelValue left, ListLabelValue right) => !IsEqualTo(left, right);

    /// <summary>
    /// Serves as the default hash function. 
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // The keyword instances carry no list, so their hash depends on Kind alone.
            return (Kind.GetHashCode() * 397) ^ (Counters != null ? Counters.Count : 0);
        }
    }

    /// <summary>
    /// Creates a value with a single counter.
    /// </summary>
    /// <returns>The value holding the counter.</returns>
    public static ListLabelValue CreateCounter(string value)
    {
        return new ListLabelValue(VALUE, new List<Identifier3>() { new Identifier3(value) });
    }
    /// <summary>
    /// Creates a value with a single counter and its increment.
    /// </summary>
    /// <returns>The value holding the counter.</returns>
    public static ListLabelValue CreateCounterWithValue(string value, int valueInt)
    {
        return new ListLabelValue(VALUE, new List<Identifier3>() { new Identifier3(value, valueInt) });
    }
    /// <summary>
    /// Creates value from list.
    /// </summary>
    public static ListLabelValue FromCounters(List<Identifier3> counters)
    {
        // A null or empty list throws, so a VALUE instance always has at least one counter.
        return CollectionHelpers.IsEmpty(counters)
            ? throw new ArgumentException("Counters list shouldn't be empty", "counters")
            : new ListLabelValue(VALUE, counters);
    }
}
