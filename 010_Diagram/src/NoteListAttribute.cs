/*
 * Attribute usable on any code element that carries one to three note strings in one array,
 * exposed through Notes.
 */
using System;

[AttributeUsage(AttributeTargets.All)]
[LabelAttribute("Autoporter attribute - not needed in java.")]
sealed internal class NoteListAttribute: Attribute
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string[] fieldValue;
    public NoteListAttribute(string value)
    {
        fieldValue = new string[] { value };
    }
    public NoteListAttribute(string value1, string value2)
    {
        fieldValue = new string[] { value1, value2 };
    }
    public NoteListAttribute(string value1, string value2, string value3)
    {
        fieldValue = new string[] { value1, value2, value3 };
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public string[] Notes
    {
        get { return this.fieldValue; }
        // Replaces the array outright without checks, so any length or null is accepted, unlike
        // the constructors' one to three.
        set { this.fieldValue = value; }
    }
}
