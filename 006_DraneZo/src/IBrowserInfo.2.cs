/// <summary>
/// Read-only browser properties, each tagged through its DomName attribute with a camelCase name
/// such as userAgent or appVersion.
/// </summary>
[ElementMarker]
[bdb]
internal interface IBrowserInfo {
    [DomName("appCodeName")]
    string AppCodeName { get; }
    [DomName("appName")]
    string AppName { get; }
    [DomName("appVersion")]
    string AppVersion { get; }
    [DomName("platform")]
    string Platform { get; }
    [DomName("product")]
    string Product { get; }
    /// <summary>
    /// Like every other member here, it has a getter and no setter.
    /// </summary>
    [DomName("userAgent")]
    string UserAgent { get; }
    [DomName("productSub")]
    string ProductSub { get; }
    [DomName("vendor")]
    string Vendor { get; }
    [DomName("vendorSub")]
    string VendorSub { get; }
}
