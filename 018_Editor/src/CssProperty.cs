/*
 * Models a CSS declaration as a key and value pair. The key is fixed at construction, and
 * subclasses change the value through the protected SetValue overloads, each of which returns this
 * for chaining. Instances are looked up in an element's attributes by key. They are written
 * through a resolved format string that combines the key, a quote character from the serialization
 * options and the value, and they are compared by runtime type, key and value. The static helpers
 * find instances by reflection over the public static fields a subclass declares, and GetByName
 * returns the one whose key matches case-insensitively or throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GalnoRas.Editor.HtmlCss.Serialization;

internal abstract class CssProperty : INamedValue, IStringSerializable, IEquatable<INamedValue>, IComparable
{
    private string value;
    private readonly string key;

    /// <summary>
    /// The key is a resolved prefix followed by name, so a name given to GetByName must include
    /// that prefix to match.
    /// </summary>
    protected CssProperty(string name, string value)
    {
        this.value = value;
        this.key = StringResolver.bsm(-1069097293) + name;
    }

    protected CssProperty()
    {
    }

    public string GetKey()
    {
        return this.key;
    }

    public string GetValue()
    {
        return this.value;
    }

    protected CssProperty SetValue(int value)
    {
        this.value = value.ToString();
        return this;
    }

    protected CssProperty SetValue(string value)
    {
        this.value = value;
        return this;
    }

    /// <summary>
    /// Floats go through ToPixelText, which passes the value and 92 to PointToPixel and formats the
    /// result with a resolved format string.
    /// </summary>
    protected CssProperty SetValue(float value)
    {
        this.value = ToPixelText(value);
        return this;
    }

    internal INamedValue FindIn(Element3 element)
    {
        if (element == null)
        {
            return null;
        }

        return element.GetAttributes().ilb(this.GetKey());
    }

    /// <summary>
    /// A null element, or an element without an attribute under this key, both give null, so
    /// callers cannot tell the two cases apart.
    /// </summary>
    internal string GetValueFrom(Element3 element)
    {
        if (element == null)
        {
            return null;
        }

        INamedValue attribute = element.GetAttributes().ilb(this.GetKey());
        return attribute != null ? attribute.GetValue() : null;
    }

    public string Serialize(ISerializationOptions options)
    {
        return string.Format(StringResolver.bsm(-1069097843), this.GetKey(), (char)options.__n2a2dd9228041bdf4293e7121(), this.GetValue());
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        writer.Write(this.Serialize(options));
    }

    /// <summary>
    /// Orders by value text alone with an ordinal comparison. Keys are ignored, and an argument of
    /// another type fails the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
        return string.Compare(this.GetValue(), ((CssProperty)obj).GetValue(), StringComparison.Ordinal);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The exact runtime types must match, so instances of two subclasses with the same key and
        // value are unequal.
        return obj.GetType() == this.GetType() && this.IsEqualTo((CssProperty)obj);
    }

    protected bool IsEqualTo(CssProperty other)
    {
        return this.value == other.value
            && this.key == other.key
            && this.GetKey() == other.GetKey()
            && this.GetValue() == other.GetValue();
    }

    public bool Equals(INamedValue other)
    {
        return this.Equals((object)other);
    }

    /// <summary>
    /// Built from the members IsEqualTo compares, with the multiplier 397, so instances that are
    /// equal also hash equally.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = this.key != null ? this.key.GetHashCode() : 0;
        hash = (hash * 397) ^ (this.key != null ? this.key.GetHashCode() : 0);
        hash = (hash * 397) ^ (this.GetKey() != null ? this.GetKey().GetHashCode() : 0);
        hash = (hash * 397) ^ (this.GetValue() != null ? this.GetValue().GetHashCode() : 0);
        return hash;
    }

    public override string ToString()
    {
        FormatOptions options = new FormatOptions();
        options.SetOuterQuote(QuoteType.DoubleQuote);
        return this.Serialize(options);
    }

    private static string ToPixelText(float value)
    {
        return ZenbeMex.ConvertUtil.PointToPixel(value, 92d).ToString(StringResolver.bsm(-1069097393));
    }

    internal static T GetByName<T>(string name) where T : CssProperty, new()
    {
        return FindOrThrow<T, string>(
            name,
            StringResolver.bsm(-1069097403),
            property => property != null && property.GetKey().Equals(name, StringComparison.InvariantCultureIgnoreCase));
    }

    /// <summary>
    /// Scans what EnumerateAll yields and returns the first instance the predicate accepts. When
    /// none does, the exception message is built from the key, the description and the type.
    /// </summary>
    protected static T FindOrThrow<T, K>(K key, string description, Predicate<T> predicate) where T : CssProperty, new()
    {
        T found = CollectionHelpers.Find(EnumerateAll<T>(), predicate, default(T));
        if (found != null)
        {
            return found;
        }

        throw new ApplicationException(string.Format(StringResolver.bsm(-1069097385), key, description, typeof(T)));
    }

    /// <summary>
    /// Only public static fields declared on T itself are read, not inherited ones, and a value
    /// that is not a T, including null, is skipped. The sequence is lazy, so the reflection and the
    /// new T() for each field happen as the caller enumerates.
    /// </summary>
    internal static IEnumerable<T> EnumerateAll<T>() where T : CssProperty, new()
    {
        FieldInfo[] fields = typeof(T).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public);
        foreach (FieldInfo field in fields)
        {
            T instance = new T();
            T property = field.GetValue(instance) as T;
            if (property != null)
            {
                yield return property;
            }
        }
    }
}
