/*
 * Pairs a text field's position with its data type, defaulting to General.
 */
namespace Aspose.Cells.ExternalConnections
{
    internal class ConnectionTextField
    {
        internal int Position = 0;
        internal TextFieldDataType DataType = TextFieldDataType.General;
    }}
