namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists text wrap modes: Normal 0, None 1, Avoid 2.
    /// </summary>
    internal enum TextWrap
    {
        Normal,
        None,
        Avoid,
    }
}
