/// <summary>
/// Read-only browser navigator details, all exposed as strings. Each property carries an fxe
/// attribute holding the camelCase form of its name, for example appCodeName for AppCodeName and
/// userAgent for UserAgent.
/// </summary>
[vgw]
[obp]
internal interface INavigatorInfo
{
    [fxe("appCodeName")]
    string AppCodeName { get;}

    [fxe("appName")]
    string AppName { get;}

    [fxe("appVersion")]
    string AppVersion { get;}

    [fxe("platform")]
    string Platform { get;}

    [fxe("product")]
    string Product { get;}

    [fxe("userAgent")]
    string UserAgent { get;}

    [fxe("productSub")]
    string ProductSub { get;}

    [fxe("vendor")]
    string Vendor { get;}

    [fxe("vendorSub")]
    string VendorSub { get;}
}
