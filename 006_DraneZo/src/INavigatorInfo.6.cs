/// <summary>
/// Represents navigator for web-documents.
/// </summary>
[Exposed]
[Css]
internal interface INavigatorInfo
{
  /// <summary>
  /// Gets <c>appCodeName</c> property.
  /// </summary>
  [DomName("appCodeName")]
  string AppCodeName { get; }

  /// <summary>
  /// Gets <c>appName</c> property.
  /// </summary>
  [DomName("appName")]
  string AppName { get; }

  /// <summary>
  /// Gets <c>appVersion</c> property.
  /// </summary>
  [DomName("appVersion")]
  string AppVersion { get; }

  /// <summary>
  /// Gets <c>platform</c> property.
  /// </summary>
  [DomName("platform")]
  string Platform { get; }

  /// <summary>
  /// Gets <c>product</c> property.
  /// </summary>
  [DomName("product")]
  string Product { get; }

  /// <summary>
  /// Gets <c>userAgent</c> property.
  /// </summary>
  [DomName("userAgent")]
  string UserAgent { get; }

  /// <summary>
  /// Gets <c>productSub</c> property.
  /// </summary>
  [DomName("productSub")]
  string ProductSub { get; }

  /// <summary>
  /// Gets <c>vendor</c> property.
  /// </summary>
  [DomName("vendor")]
  string Vendor { get; }

  /// <summary>
  /// Gets <c>vendorSub</c> property.
  /// </summary>
  [DomName("vendorSub")]
  string VendorSub { get; }
}
