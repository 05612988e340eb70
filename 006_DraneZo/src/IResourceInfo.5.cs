/*
 * Read-only description of a resource: name, title and path, plus the owning IRecordTable.
 */
using System.Xml.Schema;

internal interface IResourceInfo
{
    string GetName();

    string GetTitle();

    string GetPath();

    IRecordTable GetOwner();
}
