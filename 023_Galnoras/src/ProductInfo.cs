using Galnoras.Assembly;
using Galnoras.Assembly.Properties;

/// <summary>
/// About data
/// </summary>
internal sealed class ProductInfo
{
    /// <summary>
    /// Gets an application title
    /// </summary>
    public static string GetProductBanner()
    {
        // Arguments 0 and 1 of the AboutTitle format are WidgetFactory.bou() and 40.
        return string.Format(CommonResources.AboutTitle, WidgetFactory.bou(), 40);
    }
}
