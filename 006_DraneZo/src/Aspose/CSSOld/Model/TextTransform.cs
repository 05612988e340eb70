namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists case transforms; Capitalize is 0, the default, and None is 3.
    /// </summary>
    internal enum TextTransform
    {
        Capitalize,
        Uppercase,
        Lowercase,
        None,
        FullWidth,
    }
}
