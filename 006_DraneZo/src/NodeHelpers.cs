internal static partial class NodeHelpers
{
    /// <summary>
    /// Returns null for a null element; otherwise the cast throws InvalidCastException unless the
    /// element implements IAnnotationHolder.
    /// </summary>
    public static object GetValue(PdfElement line)
    {
        object mainGraphPath = null;
        if (line != null)
        {
            mainGraphPath = ((IAnnotationHolder)line).GetAnnotation();
        }

        return mainGraphPath;
    }

    /// <summary>
    /// Passes the annotation, possibly null, on to the object overload of GetNode.
    /// </summary>
    public static GraphPath GetNode(PdfElement element)
    {
        object value = GetValue(element);
        return GetNode(value);
    }
}
