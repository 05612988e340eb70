/// <summary>
/// Holds a string fixed at construction and returned unchanged, plus a boolean flag that starts
/// false and changes only through SetMarked.
/// </summary>
internal sealed class FlaggedName
{
    private string name;
    private bool marked;

    internal FlaggedName(string value)
    {
        this.name = value;
        this.marked = false;
    }

    internal string GetDisplayName()
    {
        return this.name;
    }

    internal bool IsMarked()
    {
        return this.marked;
    }

    internal void SetMarked(bool value)
    {
        this.marked = value;
    }
}
