/// <summary>
/// An aagy subclass that holds another aagy in its Child field.
/// </summary>
internal sealed class ChildWrapper : aagy
{
    internal aagy Child;
}
