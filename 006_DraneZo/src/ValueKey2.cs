/// <summary>
/// Query key that wraps an optional integer and passes kind 4 to its base. Its arguments, hash and
/// display name are all built from the single value Key.ValueOrNull() returns, and Equals compares
/// that value through TypeHelper.AreEqual.
/// </summary>
internal sealed class ValueKey2 : QueryFactory {
    public readonly OptionalValue<int> Key;

    public ValueKey2(OptionalValue<int> key) : base(4) {
        Key = key;
    }

    public override DynamicArray<object> GetArguments() {
        object[] arguments = new object[] { Key.ValueOrNull() };
        return new DynamicArray<object>(arguments);
    }

    public override string __nfbaf5ecad6242dc7b16da0df() {
        return StringDecoder2.GetString(1579380872);
    }

    public override int GetHashCode() {
        object[] arguments = new object[] { Key.ValueOrNull() };
        // Uses the same kind 4 given to the base constructor, so the hash depends only on the
        // key's value, which is also what Equals compares.
        return Signature2.ComputeHash(4, arguments);
    }

    public override bool Equals(object obj) {
        if ((object)this == obj) {
            return true;
        }
        // The class is sealed, so this cast succeeds only for another ValueKey2.
        ValueKey2 other = obj as ValueKey2;
        if (other == null) {
            return false;
        }
        return TypeHelper.AreEqual<object>(Key.ValueOrNull(), other.Key.ValueOrNull());
    }

    /// <summary>
    /// Reuses the name string from the method above and formats it together with the key's value as
    /// a call.
    /// </summary>
    public override string GetDisplayName() {
        string name = StringDecoder2.GetString(1579380872);
        object[] arguments = new object[] { Key.ValueOrNull() };
        return Signature2.FormatCall(name, arguments);
    }
}
