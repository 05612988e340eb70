/*
 * Declares an empty sealed internal class with no members.
 */
using Aspose.Cells;
internal sealed class EmptyMarker8
{
}
