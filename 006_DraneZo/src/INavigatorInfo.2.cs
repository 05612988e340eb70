using System.Runtime.CompilerServices;

using DraneZo;

/// <summary>
/// Read-only identification strings for scripts. Binding names follow the standard navigator
/// properties, such as appName and userAgent.
/// </summary>
[Scriptable, ComVisible]
internal interface INavigatorInfo {
    [BindingName("appCodeName")] string AppCodeName {
        get;
    }

    [BindingName("appName")] string AppName {
        get;
    }

    [BindingName("appVersion")] string AppVersion {
        get;
    }

    [BindingName("platform")] string Platform {
        get;
    }

    [BindingName("product")] string Product {
        get;
    }

    [BindingName("userAgent")] string UserAgent {
        get;
    }

    [BindingName("productSub")] string ProductSub {
        get;
    }

    [BindingName("vendor")] string Vendor {
        get;
    }

    [BindingName("vendorSub")] string VendorSub {
        get;
    }
}
