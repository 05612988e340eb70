/// <summary>
/// Plain holder of a product name and two flags. Nothing is validated, and a new instance starts
/// with a null name and both flags false.
/// </summary>
internal sealed class ProductInfo
{
	private string productName;

	private bool isFreeType;

	private bool isPluginProduct;

	public string ProductName
	{
		get
		{
			return productName;
		}
		set
		{
			productName = value;
		}
	}

	public bool IsFreeType
	{
		get
		{
			return isFreeType;
		}
		set
		{
			isFreeType = value;
		}
	}

	public bool IsPluginProduct
	{
		get
		{
			return isPluginProduct;
		}
		set
		{
			isPluginProduct = value;
		}
	}
}
