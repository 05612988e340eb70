/// <summary>
/// Mutable holder for a product name and two flags; each property reads or writes its backing field
/// directly, with no checks or defaults beyond the field defaults.
/// </summary>
internal sealed class ProductInfo
{
	public ProductInfo()
	{
	}

	public string ProductName
	{
		get
		{
			return this.productName;
		}
		set
		{
			this.productName = value;
		}
	}

	public bool IsFreeType
	{
		get
		{
			return this.isFreeType;
		}
		set
		{
			this.isFreeType = value;
		}
	}

	public bool IsPluginProduct
	{
		get
		{
			return this.isPluginProduct;
		}
		set
		{
			this.isPluginProduct = value;
		}
	}

	private string productName;

	private bool isFreeType;

	private bool isPluginProduct;
}
