/*
 * Attribute carrying one byte tag, usable once on a class, struct, method, interface or delegate,
 * and not inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Struct |
                    AttributeTargets.Method |
                    AttributeTargets.Interface |
                    AttributeTargets.Delegate,
                    AllowMultiple = false,
                    Inherited = false)]
[MarkerAttribute]
internal sealed class TagAttribute2 : System.Attribute
{
    /// <summary>
    /// Hidden from debugger variable views.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public readonly byte Tag;

    public TagAttribute2(byte num)
    {
        Tag = num;
    }
}
