/// <summary>
/// An attribute carrying one settable text note. It may be used once per target on classes,
/// structs, enums, constructors, methods, properties, fields, events, interfaces and delegates, is
/// not inherited, and is applied to itself here.
/// </summary>
[PortingNoteAttribute4("Autoporter functionality. Not needed in java.")]
[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Interface | System.AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
internal sealed class PortingNoteAttribute4 : System.Attribute
{
    private string note;
    public PortingNoteAttribute4(string a) { note = a; }
    public string Note { get { return note; } set { note = value; } }
}
