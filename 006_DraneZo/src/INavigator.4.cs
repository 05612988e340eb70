/// <summary>
/// Exposes navigator identification as nine read-only string properties. Each one is mapped by an
/// SvgElement attribute to a camelCase name, such as appName, userAgent or vendorSub, and the
/// interface is marked Scriptable and Dom.
/// </summary>
[Scriptable]
[Dom]
internal interface INavigator
{
    [SvgElement("appCodeName")]
    string AppCodeName
    {
        get;
    }

    [SvgElement("appName")]
    string AppName
    {
        get;
    }

    [SvgElement("appVersion")]
    string AppVersion
    {
        get;
    }

    [SvgElement("platform")]
    string Platform
    {
        get;
    }

    [SvgElement("product")]
    string Product
    {
        get;
    }

    [SvgElement("userAgent")]
    string UserAgent
    {
        get;
    }

    [SvgElement("productSub")]
    string ProductSub
    {
        get;
    }

    [SvgElement("vendor")]
    string Vendor
    {
        get;
    }

    [SvgElement("vendorSub")]
    string VendorSub
    {
        get;
    }
}
