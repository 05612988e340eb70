/*
 * Attribute for constructors, methods and properties that stores one boolean, allowed once per
 * member and inherited; ValidationWriter marks its optional-section writers with true.
 */
using System;

[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
internal sealed class ConditionalWriteAttribute : Attribute
{
    /// <summary>
    /// Hidden from debugger variable windows, so the flag shows only through code that reads it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly Boolean Enabled;

    public ConditionalWriteAttribute(bool enabled)
    {
        this.Enabled = enabled;
    }
}
