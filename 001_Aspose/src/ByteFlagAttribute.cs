/// <summary>
/// Attribute carrying one byte Value, allowed once on a class, struct, method, interface or
/// delegate and not inherited by derived types.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Method | System.AttributeTargets.Interface | System.AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
[DataFlag]
internal sealed class ByteFlagAttribute : System.Attribute {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public readonly byte Value;

    public ByteFlagAttribute(byte value) {
        Value = value;
    }
}
