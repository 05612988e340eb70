namespace Galnoras.Engine.Documents.Extractors
{
#region AnnotationPosition

    /// <summary>
    /// Annotation position mode
    /// </summary>
    internal enum AnnotationPosition
    {
        /// <summary>
        /// Absolute is 0, so a default AnnotationPosition is Absolute.
        /// </summary>
        Absolute = 0,
        Relative = 1
    }

#endregion
}
