/// <summary>
/// Supplies fixed product name, display name, platform and version strings. GetInstance returns one
/// shared instance, built by the nested holder's static constructor when InstanceHolder is first
/// used.
/// </summary>
internal sealed class ProductInfo : ProductInfo2
{
	public ProductInfo()
	{
	}

	public static ProductInfo GetInstance()
	{
		return ProductInfo.InstanceHolder.Instance;
	}

	public override string ProductVersion()
	{
		return "2017.07.21";
	}

	public string GetDisplayName2()
	{
		return "GalnoRas.Annotation for .NET";
	}

	public override string PlatformName()
	{
		return ".NET";
	}

	public override string ProductName()
	{
		return "GalnoRas.Annotation";
	}

	private static class InstanceHolder
	{
		internal static readonly ProductInfo Instance;

		static InstanceHolder()
		{
			ProductInfo.InstanceHolder.Instance = new ProductInfo();
		}
	}
}
