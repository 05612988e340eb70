/// <summary>
/// FormControl with a Description field; its constructor sets base auia to "Modify".
/// </summary>
internal sealed class NamedEntry : FormControl
{
    // Fields
    internal string Description;

    // Constructors
    public NamedEntry()
    {
        base.auia = "Modify";
    }
}
