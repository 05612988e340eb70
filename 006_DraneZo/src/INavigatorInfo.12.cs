/*
 * Script-visible navigator description. Each read-only string property is bound by JsName to its
 * camel-case JavaScript name, so scripts read appName, userAgent and the others as they would on a
 * browser navigator object.
 */
using System.Security.Permissions;

[WebIdl]
[xch]
interface INavigatorInfo
{
	[JsName("appCodeName")]
	string AppCodeName { get; }

	[JsName("appName")]
	string AppName { get; }

	[JsName("appVersion")]
	string AppVersion { get; }

	[JsName("platform")]
	string Platform { get; }

	[JsName("product")]
	string Product { get; }

	[JsName("userAgent")]
	string UserAgent { get; }

	[JsName("productSub")]
	string ProductSub { get; }

	[JsName("vendor")]
	string Vendor { get; }

	[JsName("vendorSub")]
	string VendorSub { get; }
}
