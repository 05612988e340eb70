/*
 * Sealed class whose only member is a public constructor that does nothing.
 */
using Aspose.Diagram;

internal sealed class EmptyMarker4
{
    public EmptyMarker4()
    {
    }
}
