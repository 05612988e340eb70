/*
 * The namespace and local name of an XML name, as two string getters.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level1)]
internal interface IXmlNameInfo
{
  string GetNamespace();

  string GetLocalName();
}
