namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists speech modes; None is 0, so a default value means None.
    /// </summary>
    internal enum Speak
    {
        None,
        Normal,
        SpellOut,
    }
}
