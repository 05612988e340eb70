/// <summary>
/// Supplies a display name string.
/// </summary>
internal interface INamed2
{
    string GetDisplayName();
}
