namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists bidirectional embedding modes: Normal 0, Embed 1, BidiOverride 2.
    /// </summary>
    internal enum UnicodeBidi
    {
        Normal,
        Embed,
        BidiOverride,
    }
}
