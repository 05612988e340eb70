/// <summary>
/// Adds, updates with an enabled flag, removes or clears annotation styles.
/// </summary>
internal interface IStyleSink
{
    void UpdateStyle(IAnnotationInfo style, bool enabled);
    void AddStyle(IAnnotationInfo style);
    void RemoveStyle(IAnnotationInfo style);
    void ClearStyles();
}
