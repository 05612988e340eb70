namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Chooses flat or 3D-preserving transforms; Flat is 0 and the default.
    /// </summary>
    internal enum TransformStyle
    {
        Flat,
        Preserve3D,
    }
}
