/*
 * Attribute carrying a single note string, allowed once per target on any kind of target and
 * inherited by derived targets.
 */
using System;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
[PortingNoteAttribute4("Autoporter attribute - not needed in java.")]
internal sealed class PortNoteAttribute : Attribute {
    private string note;

    public PortNoteAttribute(string a) {
        Note = a;
    }

    public string Note {
        get {
            return note;
        }
        set {
            note = value;
        }
    }
}
