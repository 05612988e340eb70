/// <summary>
/// Attribute holding one text note, set through the constructor or the Note property. It may be
/// applied once to a class, struct, enum or interface and is not inherited.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
[PortingNote("Autoporter functionality. Not needed in java.")]
internal sealed class PortingNoteAttribute2 : System.Attribute
{
    private string note;
    public PortingNoteAttribute2(string note)
    {
        this.note = note;
    }
    public string Note
    {
        get
        {
            return note;
        }
        set
        {
            note = value;
        }
    }
}
