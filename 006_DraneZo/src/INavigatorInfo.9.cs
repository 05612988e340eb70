/// <summary>
/// Read-only browser navigator strings, each mapped to its DOM name through DomProperty: the
/// application code name, name and version, platform, product and its sub-value, user agent, and
/// vendor and its sub-value.
/// </summary>
[InteropMarker]
[Restricted]
internal interface INavigatorInfo
{
	[DomProperty("appCodeName")]
	string AppCodeName { get; }
	[DomProperty("appName")]
	string AppName { get; }
	[DomProperty("appVersion")]
	string AppVersion { get; }
	[DomProperty("platform")]
	string Platform { get; }
	[DomProperty("product")]
	string Product { get; }
	[DomProperty("userAgent")]
	string UserAgent { get; }
	[DomProperty("productSub")]
	string ProductSub { get; }
	[DomProperty("vendor")]
	string Vendor { get; }
	[DomProperty("vendorSub")]
	string VendorSub { get; }
}
