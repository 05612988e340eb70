/// <summary>
/// Exposes read-only navigator strings such as app name, version, platform, user agent and vendor.
/// Each one carries a Binding attribute with the camel-case navigator property name.
/// </summary>
[Legacy]
[Exposed]
interface INavigatorInfo
{
    [Binding("appCodeName")]
    string AppCodeName { get; }

    [Binding("appName")]
    string AppName { get; }

    [Binding("appVersion")]
    string AppVersion { get; }

    [Binding("platform")]
    string Platform { get; }

    [Binding("product")]
    string Product { get; }

    [Binding("userAgent")]
    string UserAgent { get; }

    [Binding("productSub")]
    string ProductSub { get; }

    [Binding("vendor")]
    string Vendor { get; }

    [Binding("vendorSub")]
    string VendorSub { get; }
}
