/// <summary>
/// Script-bindable, read-only string properties describing the browser, each exposed under the
/// navigator name in its JsName, such as userAgent and platform.
/// </summary>
[DomInterface]
[Bindable]
internal interface INavigatorInfo3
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
