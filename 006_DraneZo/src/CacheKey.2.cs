/*
 * Value key built from a name and an integer index. Two keys are equal when both parts are equal,
 * and the hash is combined from the same two parts, so equal keys hash alike.
 */
using System;

internal sealed class CacheKey : KeyBase
{
    public readonly string Name;
    public readonly int Index;
    public CacheKey(string name, int index) : base(1)
    {
        Name = name;
        Index = index;
    }

    /// <summary>
    /// Returns the name and the index, in that order, as the key's components.
    /// </summary>
    public override ElementList3<object> GetComponents()
    {
        object[] args = new object[2];
        args[0] = Name;
        args[1] = Index;
        return new ElementList3<object>(args);
    }

    public override string GetFormat()
    {
        return StringTable5.Lookup(-843911137);
    }

    public override int GetHashCode()
    {
        object[] args = new object[2];
        args[0] = Name;
        args[1] = Index;
        return BaseConverter.CombineHashCodes(1, args);
    }

    public override bool Equals(object other)
    {
        if (object.ReferenceEquals(this, other))
        {
            return true;
        }

        // An object of any other type, or null, is never equal.
        CacheKey key = other as CacheKey;
        if (key == null)
        {
            return false;
        }

        if (!ReflectionHelper2.IsEqualValue<object>(Name, key.Name))
        {
            return false;
        }

        if (!ReflectionHelper2.IsEqualValue<object>(Index, key.Index))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fills the same format string that GetFormat returns with the name and the index.
    /// </summary>
    public override string ToFormattedString()
    {
        string format = StringTable5.Lookup(-843911137);
        object[] args = new object[2];
        args[0] = Name;
        args[1] = Index;
        return BaseConverter.Format(format, args);
    }
}
