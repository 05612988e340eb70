using System;

/// <summary>
/// Scripts read these properties through their DomName strings. Those strings must stay stable,
/// while the C# member names can change freely. Every property is read-only.
/// </summary>
[DomInterface]
[DomMethod]
internal interface INavigatorInfo
{
    /// <summary>
    /// Navigator application code name string.
    /// </summary>
    [DomName("appCodeName")]
    string AppCodeName { get; }

    /// <summary>
    /// Navigator application name string.
    /// </summary>
    [DomName("appName")]
    string AppName { get; }

    /// <summary>
    /// Navigator application version string.
    /// </summary>
    [DomName("appVersion")]
    string AppVersion { get; }

    /// <summary>
    /// The platform of the Navigator as defined by the requirements of the system for which it was compiled.
    /// </summary>
    [DomName("platform")]
    string Platform { get; }

    /// <summary>
    /// Type of the Navigator product.
    /// </summary>
    [DomName("product")]
    string Product { get; }

    /// <summary>
    /// User Agent string of the navigator for HTTP requests.
    /// </summary>
    [DomName("userAgent")]
    string UserAgent { get; }

    /// <summary>
    /// Type of the Navigator's product.
    /// </summary>
    [DomName("productSub")]
    string ProductSub { get; }

    /// <summary>
    /// Type of the Navigator's vendor.
    /// </summary>
    [DomName("vendor")]
    string Vendor { get; }

    /// <summary>
    /// Type of the Navigator's vendor.
    /// </summary>
    [DomName("vendorSub")]
    string VendorSub { get; }
}
