/// <summary>
/// Read-only browser identity strings, each tagged with its navigator name, such as the app name
/// and version, platform, product, user agent and vendor.
/// </summary>
[Exclude]
[yov]
internal interface INavigatorInfo2
{
	[SerialName("appCodeName")]
	string AppCodeName { get; }

	[SerialName("appName")]
	string AppName { get; }

	[SerialName("appVersion")]
	string AppVersion { get; }

	[SerialName("platform")]
	string Platform { get; }

	[SerialName("product")]
	string Product { get; }

	[SerialName("userAgent")]
	string UserAgent { get; }

	[SerialName("productSub")]
	string ProductSub { get; }

	[SerialName("vendor")]
	string Vendor { get; }

	[SerialName("vendorSub")]
	string VendorSub { get; }
}
