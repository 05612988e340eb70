/// <summary>
/// Supplies a text label through its single parameterless GetLabel method.
/// </summary>
internal interface INamed
{
    string GetLabel();
}
