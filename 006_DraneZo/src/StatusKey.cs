/*
 * Wraps a StatusCode2 as a value-type key that compares, hashes and tests equal purely by its
 * code, with Empty and Unknown as predefined instances.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Struct)]
internal struct StatusKey : IEquatable<StatusKey>
{
    private StatusCode2 code;

    private StatusKey(StatusCode2 value)
    {
        // Zeroing the struct first lets the constructor call SetCode, since an instance method
        // can't run before every field is assigned.
        this = default(StatusKey);
        SetCode(value);
    }

    public static readonly StatusKey Empty = new StatusKey(StatusCode2.None);
    public static readonly StatusKey Unknown = new StatusKey(StatusCode2.Unknown);

    public StatusCode2 GetCode()
    {
        return code;
    }

    private void SetCode(StatusCode2 value)
    {
        code = value;
    }

    public bool Equals(StatusKey other)
    {
        return GetCode() == other.GetCode();
    }

    public override bool Equals(object obj)
    {
        // A null or any object that isn't a StatusKey yields false.
        StatusKey? other = obj as StatusKey?;
        if (other.HasValue)
        {
            return Equals(other.Value);
        }
        return false;
    }

    public override int GetHashCode()
    {
        return (int)GetCode();
    }

    public static bool operator ==(StatusKey left, StatusKey right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(StatusKey left, StatusKey right)
    {
        return !left.Equals(right);
    }
}
