namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists visibility states; Visible is 0 and the default value.
    /// </summary>
    internal enum Visibility
    {
        Visible,
        Hidden,
        Collapse,
    }
}
