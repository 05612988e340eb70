/*
 * Key object for one Type, tagged with the constant 7 that goes to the base constructor and into
 * the hash. Two keys are equal when TypeHelper finds their target types equal.
 */
using System;

internal sealed class TypeKey : SerializerFactory
{
    public readonly Type TargetType;

    public TypeKey(Type targetType) : base(7)
    {
        TargetType = targetType;
    }

    public override DynamicArray<object> GetArguments()
    {
        return new DynamicArray<object>(new object[] { TargetType });
    }

    public override string GetNameFormat()
    {
        return StringDecoder2.GetString(1579334559);
    }

    public override int GetHashCode()
    {
        // Uses the same tag and argument array as GetArguments, so equal keys produce equal
        // hashes.
        return Signature2.ComputeHash(7, new object[] { TargetType });
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // The as-cast yields null for null or for any other type, so either case returns false.
        TypeKey other = obj as TypeKey;
        if (other == null)
        {
            return false;
        }
        if (!TypeHelper.AreEqual<object>(TargetType, other.TargetType))
        {
            return false;
        }
        return true;
    }

    public override string GetDisplayName()
    {
        return Signature2.FormatCall(StringDecoder2.GetString(1579334559), new object[] { TargetType });
    }
}
