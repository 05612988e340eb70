/*
 * Exposes a path element to script through three members. The path length is a read-only object
 * wrapped with the current context. One method returns the total length, and another returns the
 * point at a given length. Null results pass through as null instead of being wrapped.
 */
using System;

internal sealed class PathLengthMapper : StylePropertyGroupBase<PathElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990675589);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990676689);
	}

	protected override void RegisterHandlers(PropertyCollectionBase<PathElement>.PropertyRegistrar registrar)
	{
		registrar.RegisterProperty(ResourceStrings.GetString(990679813), ValueKind.ReadOnly, new PropertyGetter<PathElement, CssValue>(GetPathLength), null);
		// The total-length method ignores its argument array, so it accepts any number of
		// arguments.
		registrar.RegisterMethod(ResourceStrings.GetString(990679926), new MethodDelegate<PathElement, CssValue[], CssValue>((PathElement element, CssValue[] arguments) => ToCssValue(element.GetTotalLength())));
		registrar.RegisterMethod(ResourceStrings.GetString(990679907), new MethodDelegate<PathElement, CssValue[], CssValue>(GetPointAtLength));
	}

	private CssValue GetPathLength(PathElement element)
	{
		if (element.PathLength == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Create(element.PathLength, GetContext()).AsCssValue();
	}

	private CssValue GetTotalLength(PathElement element, CssValue[] arguments)
	{
		return ToCssValue(element.GetTotalLength());
	}

	private CssValue GetPointAtLength(PathElement element, CssValue[] arguments)
	{
		// Only the first argument is read, and it is converted to float, so 12.5 becomes 12.5f;
		// extra arguments are ignored, and an empty array makes the index throw.
		FormInfo point = element.GetPointAtLength((float)Convert.ChangeType(arguments[0].GetNumericValue(), typeof(float)));
		if (point == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Create(point, GetContext()).AsCssValue();
	}
}
