/// <summary>
/// Script-visible navigator object: read-only strings bound to the navigator properties appCodeName
/// through vendorSub, describing the host application, platform, product, vendor and user agent.
/// </summary>
[Element]
[Dispatch]
internal interface INavigatorInfo2
{
    [BindingName("appCodeName")]
    string AppCodeName { get; }

    [BindingName("appName")]
    string AppName { get; }

    [BindingName("appVersion")]
    string AppVersion { get; }

    [BindingName("platform")]
    string Platform { get; }

    [BindingName("product")]
    string Product { get; }

    [BindingName("userAgent")]
    string UserAgent { get; }

    [BindingName("productSub")]
    string ProductSub { get; }

    [BindingName("vendor")]
    string Vendor { get; }

    [BindingName("vendorSub")]
    string VendorSub { get; }
}
