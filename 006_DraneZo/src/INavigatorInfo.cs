/*
 * Script-visible navigator contract with nine read-only string properties, each mapped by DomName
 * to its DOM attribute name, such as appName or userAgent.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
[ScriptableAttribute]
[InteropMarkerAttribute]
internal interface INavigatorInfo
{
[DomNameAttribute("appCodeName")]
string AppCodeName { get; }
[DomNameAttribute("appName")]
string AppName { get; }
[DomNameAttribute("appVersion")]
string AppVersion { get; }
[DomNameAttribute("platform")]
string Platform { get; }
[DomNameAttribute("product")]
string Product { get; }
[DomNameAttribute("userAgent")]
string UserAgent { get; }
[DomNameAttribute("productSub")]
string ProductSub { get; }
[DomNameAttribute("vendor")]
string Vendor { get; }
[DomNameAttribute("vendorSub")]
string VendorSub { get; }
}
