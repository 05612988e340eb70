/*
 * Abstract base that deserializes an XmlNode state into a plo state table.
 */
using Microsoft.Win32.SafeHandles;

#pragma warning disable
internal abstract class XmlSerializerBase
{
    public abstract void Deserialize(plo stateTable, System.Xml.XmlNode state);
}
