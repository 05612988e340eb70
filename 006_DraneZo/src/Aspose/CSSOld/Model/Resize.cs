namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists resize directions; None is 0 and the default value.
    /// </summary>
    internal enum Resize
    {
        None,
        Both,
        Horizontal,
        Vertical,
    }
}
