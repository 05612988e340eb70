/*
 * Adds nothing to FileEntryInfo; only a public parameterless constructor exists.
 */
using Aspose.Diagram;
internal sealed class DefaultShapeRecord : FileEntryInfo
{
    
    public DefaultShapeRecord()
    {
    }
}
