namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists what a new target opens: Window 0, Tab 1, None 2.
    /// </summary>
    internal enum TargetNew
    {
        Window,
        Tab,
        None,
    }
}
