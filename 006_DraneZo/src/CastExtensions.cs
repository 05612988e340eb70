/// <summary>
/// Casts an extension target to a result handle, or reports a conversion error in the owner's
/// context and returns null.
/// </summary>
internal static class CastExtensions
{
    public static ResultHandle CastOrReport(this ExtensionTarget metaGraphics, ConversionOwner graphics, ErrorSource source)
    {
        var _graphics = metaGraphics as ResultHandle;
        // A null target also reaches this branch, because an as-cast of null gives null.
        if (_graphics == null)
        {
            ConversionErrors.ReportError(graphics.GetErrorContext(), StringTable.GetString(-1694622147), source);
            return null;
        }
        return _graphics;
    }
}
