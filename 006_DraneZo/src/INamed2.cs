/// <summary>
/// Exposes a single string label.
/// </summary>
internal interface INamed2
{
    string GetLabel();
}
