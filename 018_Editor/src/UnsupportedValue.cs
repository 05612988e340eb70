/// <summary>
/// A DocumentNode subclass that adds nothing beyond an empty public constructor.
/// </summary>
internal sealed class UnsupportedValue : DocumentNode
{
    public UnsupportedValue()
    {
    }
}
