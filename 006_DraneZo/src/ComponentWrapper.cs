/// <summary>
/// Sealed ComponentBase subclass that carries a second ComponentBase in its Inner field.
/// </summary>
internal sealed class ComponentWrapper : ComponentBase
{
    internal ComponentBase Inner;
}
