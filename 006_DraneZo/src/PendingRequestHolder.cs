using System.Xml.Resolvers;
using System.Xml.Xsl;
/// <summary>
/// Abstract holder whose subclasses return a PendingList of IStringValue requests.
/// </summary>
internal abstract class PendingRequestHolder
{
  internal abstract PendingList<IStringValue> GetPendingRequests();
}
