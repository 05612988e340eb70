/*
 * Declares ReservedTag, a sealed class with no members.
 */
namespace Aspose.Cells;

internal sealed class ReservedTag
{
}
