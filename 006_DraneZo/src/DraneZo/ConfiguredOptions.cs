/*
 * A constructor overload that runs the overload without a map first, then stores the named-value
 * map.
 */
namespace DraneZo;

internal sealed partial class ConfiguredOptions : ContentOptions
{
	public ConfiguredOptions(bool first, bool second, IImageProcessor processor, INamedValueMap values, int? limit = null)
		: this(first, second, processor, limit)
	{
		chca = values;
	}
}
