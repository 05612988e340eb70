/// <summary>
/// A comparable, describable item that also returns a display name string.
/// </summary>
internal interface IDisplayNamed : IComparable, IDescribable
{
    string GetDisplayName();
}
