/// <summary>
/// Release info
/// </summary>
internal sealed class ProductInfo : BuildSource
{
    #region Fields

    /// <summary>
    /// Release date
    /// </summary>
    private const string _releaseDate = "2025.05.29";
    /// <summary>
    /// Version
    /// </summary>
    private const string _version = "25.5";
    /// <summary>
    /// Platform
    /// </summary>
    private const string _platform = ".NET";
    /// <summary>
    /// Family
    /// </summary>
    private const string _family = "GalnoRas.Conversion";

    #endregion

    private ProductInfo() { }

    /// <summary>
    /// Singleton instance
    /// </summary>
    /// <returns></returns>
    public static ProductInfo Instance() => InstanceHolder._instance;

    #region Methods

    /// <summary>
    /// Gets release date
    /// </summary>
    public override string ProductName => $" [{_releaseDate}]";
    /// <summary>
    /// Gets version
    /// </summary>
    public override string ProductVersion => $" {_version}";
    /// <summary>
    /// Gets platform
    /// </summary>
    public override string Platform => $" {_platform}";
    /// <summary>
    /// Gets family
    /// </summary>
    public override string Family => $" {_family}";

    #endregion

    /// <summary>
    /// Singleton
    /// </summary>
    private static class InstanceHolder
    {
        static InstanceHolder() { }

        #region Fields

        /// <summary>
        /// Single instance
        /// </summary>
        internal static readonly ProductInfo _instance = new ProductInfo();

        #endregion
    }
}
