/// <summary>
/// Read-only navigator identity strings under their DOM names: appCodeName, appName, appVersion,
/// platform, product, productSub, userAgent, vendor and vendorSub.
/// </summary>
[ComVisible]
[Dom]
internal interface INavigatorInfo
{
	[CssName("appCodeName")]
	string AppCodeName { get; }

	[CssName("appName")]
	string AppName { get; }

	[CssName("appVersion")]
	string AppVersion { get; }

	[CssName("platform")]
	string Platform { get; }

	[CssName("product")]
	string Product { get; }

	[CssName("userAgent")]
	string UserAgent { get; }

	[CssName("productSub")]
	string ProductSub { get; }

	[CssName("vendor")]
	string Vendor { get; }

	[CssName("vendorSub")]
	string VendorSub { get; }
}
