/// <summary>
/// Exposes a transform matrix, a path element and an enabled flag that can be set.
/// </summary>
internal interface IOptionsHolder
{
    TransformMatrix2 GetOptions();
    PathElement GetSettings();
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
