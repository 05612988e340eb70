internal sealed partial class Mode
{
    private ModeKind kind;

    /// <summary>
    /// The constructor is private, so outside code gets instances only through the static fields
    /// below; the kind is passed to td.
    /// </summary>
    private Mode(ModeKind kind)
    {
        this.td(kind);
    }

    /// <summary>
    /// Each field wraps the ModeKind member of the same name.
    /// </summary>
    public static Mode Primary = new Mode(ModeKind.Primary);
    public static Mode Secondary = new Mode(ModeKind.Secondary);
    public static Mode Tertiary = new Mode(ModeKind.Tertiary);
    public static Mode Quaternary = new Mode(ModeKind.Quaternary);
}
