/// <summary>
/// Class keep information about product.
/// </summary>
internal sealed class ProductInfo2
{
    /// <summary>
    /// Gets or sets product name.
    /// </summary>
    public string? ProductName { get; set; }

    /// <summary>
    /// Gets or sets information that product supports free type.
    /// </summary>
    public bool IsFreeType { get; set; }

    /// <summary>
    /// Gets or sets IsPluginProduct.
    /// </summary>
    public bool IsPluginProduct { get; set; }
}
