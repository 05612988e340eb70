/// <summary>
/// Exposes an image element to scripts through six read-only properties covering position, size,
/// the aspect-ratio setting and the link. Besides TypeName it overrides ElementName, and both names
/// are read from the resource table. Each getter reads one member of the image and returns null
/// when that member is null; otherwise it wraps the member with the binding's current context, so a
/// script receives a wrapped object rather than a plain number or string.
/// </summary>
internal sealed class ImageElementBinding : StylePropertyGroupBase<ImageElement>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990679788);
		}
	}
	public override string ElementName
	{
		get
		{
			return ResourceStrings.GetString(990676689);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<ImageElement>.PropertyRegistrar builder)
	{
		// All six properties pass ValueKind.Readable and a null setter, so scripts cannot assign
		// them through this binding.
		builder.AddProperty(ResourceStrings.GetString(990437358), ValueKind.Readable, new PropertyGetter<ImageElement, CssValue>(GetX), null);
		builder.AddProperty(ResourceStrings.GetString(990437339), ValueKind.Readable, new PropertyGetter<ImageElement, CssValue>(GetY), null);
		builder.AddProperty(ResourceStrings.GetString(990438813), ValueKind.Readable, new PropertyGetter<ImageElement, CssValue>(GetWidth), null);
		builder.AddProperty(ResourceStrings.GetString(990439405), ValueKind.Readable, new PropertyGetter<ImageElement, CssValue>(GetHeight), null);
		builder.AddProperty(ResourceStrings.GetString(990680941), ValueKind.Readable, new PropertyGetter<ImageElement, CssValue>(GetPreserveAspectRatio), null);
		builder.AddProperty(ResourceStrings.GetString(990479774), ValueKind.Readable, new PropertyGetter<ImageElement, CssValue>(GetHref), null);
	}
	private CssValue GetX(ImageElement image)
	{
		// X is handled as a FormInfo and wrapped as an object rather than converted to a number,
		// and the same holds for Y, Width and Height.
		FormInfo x = image.X;
		if (x == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(x, GetContext()).CreateResult();
	}
	private CssValue GetY(ImageElement image)
	{
		FormInfo y = image.Y;
		if (y == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(y, GetContext()).CreateResult();
	}
	private CssValue GetWidth(ImageElement image)
	{
		FormInfo width = image.Width;
		if (width == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(width, GetContext()).CreateResult();
	}
	private CssValue GetHeight(ImageElement image)
	{
		FormInfo height = image.Height;
		if (height == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(height, GetContext()).CreateResult();
	}
	private CssValue GetPreserveAspectRatio(ImageElement image)
	{
		FormInfo preserveAspectRatio = image.PreserveAspectRatio;
		if (preserveAspectRatio == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(preserveAspectRatio, GetContext()).CreateResult();
	}
	private CssValue GetHref(ImageElement image)
	{
		// Href follows the same null-or-wrap rule, so a missing link reads as null.
		FormInfo href = image.Href;
		if (href == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(href, GetContext()).CreateResult();
	}
}
