/// <summary>
/// Query key holding a single string argument. GetArguments, GetHashCode and GetDisplayName each
/// wrap Text in a one-element array. GetFormat and GetDisplayName use the same decoded format
/// string. Equality ignores everything but Text, so two keys built from equal strings compare
/// equal. The hash comes from that same one-element array together with the value 1, which is also
/// the value passed to the base constructor.
/// </summary>
internal sealed class LookupKey5 : QueryFactory
{
    public readonly string Text;

    public LookupKey5(string text)
        : base(1)
    {
        Text = text;
    }

    public override DynamicArray<object> GetArguments()
    {
        object[] args = new object[] { Text };
        return new DynamicArray<object>(args);
    }

    public override string GetFormat()
    {
        return StringDecoder2.GetString(1579501743);
    }

    public override int GetHashCode()
    {
        object[] args = new object[] { Text };
        return Signature2.ComputeHash(1, args);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        LookupKey5 other = obj as LookupKey5;
        if (other == null)
        {
            return false;
        }
        return TypeHelper.AreEqual<object>(Text, other.Text);
    }

    public override string GetDisplayName()
    {
        string format = StringDecoder2.GetString(1579501743);
        object[] args = new object[] { Text };
        return Signature2.FormatCall(format, args);
    }
}
