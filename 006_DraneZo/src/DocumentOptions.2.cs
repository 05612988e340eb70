using DraneZo.Facades;

/// <summary>
/// Source and Target are typed object, so any value is accepted. Flags is a plain int.
/// </summary>
internal sealed class DocumentOptions {
    public object Source;

    public object Target;

    public int Flags;
}
