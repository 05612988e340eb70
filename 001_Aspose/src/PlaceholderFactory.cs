/*
 * Imports the external connections namespace and declares a class with no members.
 */
using Aspose.Cells.ExternalConnections;

internal sealed class PlaceholderFactory
{
}
