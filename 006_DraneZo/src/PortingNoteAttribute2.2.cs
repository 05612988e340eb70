/*
 * An attribute holding one free-text note. It is allowed at most once per element on the listed
 * targets and is not inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor
                | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event |
                AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
[PortingNoteAttribute2("Autoporter functionality. Not needed in java.")]
internal sealed class PortingNoteAttribute2 : Attribute
{
    private string _note;
    public PortingNoteAttribute2(string note)
    {
        _note = note;
    }

    public string Note
    {
        get { return _note; }

        set { _note = value; }
    }
}
