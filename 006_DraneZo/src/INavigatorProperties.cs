/// <summary>
/// Scriptable browser API contract exposing nine read-only string properties, each tagged with its
/// script name: appCodeName, appName, appVersion, platform, product, userAgent, productSub, vendor
/// and vendorSub.
/// </summary>
[ScriptableAttribute]
[BrowserApiAttribute]
internal interface INavigatorProperties {
    [TagAttribute("appCodeName")]
    string AppCodeName2 {
        get;
    }
    [TagAttribute("appName")]
    string AppName2 {
        get;
    }
    [TagAttribute("appVersion")]
    string AppVersion2 {
        get;
    }
    [TagAttribute("platform")]
    string Platform2 {
        get;
    }
    [TagAttribute("product")]
    string Product2 {
        get;
    }
    [TagAttribute("userAgent")]
    string UserAgent2 {
        get;
    }
    [TagAttribute("productSub")]
    string ProductSub2 {
        get;
    }
    [TagAttribute("vendor")]
    string Vendor2 {
        get;
    }
    [TagAttribute("vendorSub")]
    string VendorSub2 {
        get;
    }

}
