/// <summary>
/// Exposes to browser-window script the read-only navigator identity strings appCodeName, appName,
/// appVersion, platform, product, productSub, userAgent, vendor and vendorSub, each mapped by
/// ScriptName to a C# property.
/// </summary>
[Scriptable]
[BrowserWindow]
internal interface INavigatorInfo
{
    [ScriptName("appCodeName")]
    string AppCodeName { get; }

    [ScriptName("appName")]
    string AppName { get; }

    [ScriptName("appVersion")]
    string AppVersion { get; }

    [ScriptName("platform")]
    string Platform { get; }

    [ScriptName("product")]
    string Product { get; }

    [ScriptName("userAgent")]
    string UserAgent { get; }

    [ScriptName("productSub")]
    string ProductSub { get; }

    [ScriptName("vendor")]
    string Vendor { get; }

    [ScriptName("vendorSub")]
    string VendorSub { get; }
}
