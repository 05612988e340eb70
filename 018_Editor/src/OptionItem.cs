/// <summary>
/// A sealed ElementNodeBase subclass that declares nothing.
/// </summary>
internal sealed class OptionItem : ElementNodeBase
{
}
