using System;
using System.Diagnostics;

/// <summary>
/// Attribute carrying raw bytes that can be applied at most once per target and is not inherited.
/// The single-byte constructor wraps its value in a one-element array.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
[MarkerAttribute]
internal sealed class VersionAttribute : Attribute
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public readonly byte[] Data;

    public VersionAttribute(byte value)
    {
        Data = new byte[1] { value };
    }

    public VersionAttribute(byte[] value)
    {
        // Stores the caller's array itself rather than a copy.
        Data = value;
    }
}
