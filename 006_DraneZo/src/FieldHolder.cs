/// <summary>
/// An empty sealed class that declares no fields, methods or base type.
/// </summary>
internal sealed class FieldHolder
{
}
