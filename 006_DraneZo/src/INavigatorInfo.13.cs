/// <summary>
/// Read-only script view of browser identity fields that mirrors the navigator object. Each
/// property carries its script name and has only a getter, so scripts can read these values but
/// cannot change them.
/// </summary>
[ElementMarker]
[nic]
internal interface INavigatorInfo {
    [ElementName("appCodeName")]
    string AppCodeName {
        get;
    }
    [ElementName("appName")]
    string AppName {
        get;
    }
    [ElementName("appVersion")]
    string AppVersion {
        get;
    }
    [ElementName("platform")]
    string Platform {
        get;
    }
    [ElementName("product")]
    string Product {
        get;
    }
    [ElementName("userAgent")]
    string UserAgent {
        get;
    }
    [ElementName("productSub")]
    string ProductSub {
        get;
    }
    [ElementName("vendor")]
    string Vendor {
        get;
    }
    [ElementName("vendorSub")]
    string VendorSub {
        get;
    }

}
