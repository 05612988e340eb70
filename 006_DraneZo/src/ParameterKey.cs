/// <summary>
/// A key pairing a name with an index. Equality and hashing use both fields, GetArguments returns
/// them in that order, and the display name formats them as a call under a fixed label.
/// </summary>
internal sealed class ParameterKey : TypeFactory2
{
    public readonly string name;

    public readonly int index;

    public ParameterKey(string name, int index)
        : base(1)
    {
        this.name = name;
        this.index = index;
    }

    public override DynamicArray<object> GetArguments()
    {
        return new DynamicArray<object>(new object[2] { name, index });
    }

    public override string __nfbaf5ecad6242dc7b16da0df()
    {
        return StringDecoder2.GetString(1579334215);
    }

    public override int GetHashCode()
    {
        // Hashes the same two fields that Equals compares, so equal keys hash alike.
        return Signature2.ComputeHash(1, name, index);
    }

    public override bool Equals(object other)
    {
        if (this == other)
        {
            return true;
        }
        // The type test uses is, and after it both name and index must match through
        // TypeHelper.AreEqual.
        if (!(other is ParameterKey))
        {
            return false;
        }
        ParameterKey key = (ParameterKey)other;
        if (!TypeHelper.AreEqual<object>(name, key.name))
        {
            return false;
        }
        if (!TypeHelper.AreEqual<object>(index, key.index))
        {
            return false;
        }
        return true;
    }

    public override string GetDisplayName()
    {
        return Signature2.FormatCall(StringDecoder2.GetString(1579334215), name, index);
    }
}
