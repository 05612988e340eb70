/*
 * Represents a counter-reset CSS value as a type byte plus an optional list of Identifier3
 * counters. Type 0 is the default (none), type 1 carries a counter list, and types 2 to 4 are the
 * shared inherit, initial and unset instances. GetKeyword turns any type into the text that
 * Serialize and SerializeTo hand to MarkupWriter. Equality and hashing compare the type and then
 * the counters in order. Only type 1 values hold a list; the others keep it null, so GetItems
 * throws for them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

#pragma warning disable SA1600

/// <summary>
/// Both fields are set only by the private constructor, so instances come from the static fields
/// and the factory methods.
/// </summary>
internal sealed class CounterReset : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<CounterReset>
{
    public const string Name = "counter-reset";

    /// <summary>
    /// Counter reset value general type.
    /// </summary>
    private readonly byte type;

    /// <summary>
    /// Counters.
    /// </summary>
    private readonly List<Identifier3> counters;

    /// <summary>
    /// Stores the list reference as given, so CreateFromList shares the caller's list.
    /// </summary>
    private CounterReset(byte type, List<Identifier3> counters)
    {
        this.type = type;
        this.counters = counters;
    }

    /// <summary>
    /// Representation of none counter reset.
    /// </summary>
    public static readonly CounterReset DefaultValue = new CounterReset(type: 0, counters: null);

    /// <summary>
    /// Representation of inherit counter reset instance.
    /// </summary>
    public static readonly CounterReset Inherit = new CounterReset(type: 2, counters: null);

    /// <summary>
    /// Representation of initial counter reset instance.
    /// </summary>
    public static readonly CounterReset Initial = new CounterReset(type: 3, counters: null);

    /// <summary>
    /// Representation of unset counter reset instance.
    /// </summary>
    public static readonly CounterReset Unset = new CounterReset(type: 4, counters: null);

    #region CSS property

    public string GetPropertyName()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetCategory()
    {
        return ValueKind.Unknown;
    }

    #endregion

    public bool IsDefault
    {
        get { return this.type == 0; }
    }

    /// <summary>
    /// True only for the inherit, initial and unset instances (types 2, 3 and 4); the default (type
    /// 0) and counter lists (type 1) give false.
    /// </summary>
    public bool IsRange()
    {
        return this.type >= 2 && this.type <= 4;
    }

    public string GetKeyword()
    {
        switch (this.type)
        {
            case 0:
                return none.Name;
            // Joins counters with single spaces and no trailing space; for example, counters a and
            // b give "a b". The loop stops one short so that the last counter is appended without
            // a separator. Create and CreateIndexed add one counter, and CreateFromList rejects
            // lists that CollectionHelpers.IsEmpty reports as empty.
            case 1:
            {
                var sb = new StringBuilder();
                for (var i = 0; i < this.counters.Count - 1; i++)
                {
                    var counter = this.counters[i];
                    sb.Append($"{counter} ");
                }

                sb.Append(this.counters[counters.Count - 1].ToString());
                return sb.ToString();
            }
            case 2:
                return inherit.Name;
            case 3:
                return initial.Name;
            case 4:
                return unset.Name;
            default:
                throw new InvalidOperationException($"Unknown type - {this.type}.");
        }
    }

    /// <summary>
    /// Both serializers pass the property name and GetKeyword's text to MarkupWriter, so their
    /// output follows GetKeyword.
    /// </summary>
    public string Serialize(ISerializationOptions scrambler)
    {
        return MarkupWriter.SerializeAttribute(Name, this.GetKeyword(), scrambler);
    }

    public void SerializeTo(ISerializationOptions scrambler, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, this.GetKeyword(), scrambler, writer);
    }

    /// <summary>
    /// Returns the stored list itself, so changes to it also change this value's equality and hash.
    /// </summary>
    public List<Identifier3> GetItems()
    {
        if (this.counters == null)
        {
            throw new InvalidOperationException("Content is not set for counter increment.");
        }

        return this.counters;
    }

    /// <summary>
    /// Checks run in this order: the same reference (including both null) is equal, a single null
    /// is unequal, then type and count are compared, then counters are compared element by element.
    /// Because of this, "a b" and "b a" differ.
    /// </summary>
    private static bool AreEqual(CounterReset a, CounterReset b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (ReferenceEquals(null, b))
        {
            return false;
        }

        if (ReferenceEquals(null, a))
        {
            return false;
        }

        if (a.type != b.type || a.counters.Count != b.counters.Count)
        {
            return false;
        }

        for (var i = 0; i < a.counters.Count; i++)
        {
            if (!a.counters[i].Equals(b.counters[i]))
            {
                return false;
            }
        }

        return true;
    }

    public bool Equals(CounterReset other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Resolves to the object overload, so an IOptionalValue that is not a CounterReset compares
    /// unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return this.Equals(other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // A non-CounterReset object becomes null through the as cast, and AreEqual then reports it
        // as unequal.
        var other = obj as CounterReset;
        return AreEqual(this, other);
    }

    public static bool operator ==(CounterReset a, CounterReset b)
    {
        return AreEqual(a, b);
    }

    public static bool operator !=(CounterReset a, CounterReset b)
    {
        return !AreEqual(a, b);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Hashing uses the list contents in order, so equal values with different list
            // instances hash the same.
            var hash = this.type.GetHashCode() * 397;
            if (this.counters != null)
            {
                foreach (var counter in this.counters)
                {
                    hash = (hash * 397) ^ counter.Name().GetHashCode();
                }
            }

            return hash;
        }
    }

    public static CounterReset Create(string ident)
    {
        return new CounterReset(type: 1, counters: new List<Identifier3> {new Identifier3(ident)});
    }

    public static CounterReset CreateIndexed(string name, int value)
    {
        return new CounterReset(type: 1, counters: new List<Identifier3> {new Identifier3(name, value)});
    }

    /// <summary>
    /// Rejects empty input so that GetKeyword has a last counter to append.
    /// </summary>
    public static CounterReset CreateFromList(List<Identifier3> counters)
    {
        if (CollectionHelpers.IsEmpty(counters))
        {
            throw new ArgumentException(
                "CounterReset instance must be constructed by CounterReset.None or with not null counters",
                nameof(counters));
        }

        return new CounterReset(type: 1, counters: counters);
    }
}
