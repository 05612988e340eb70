/*
 * Serializes values of any type to strings, optionally with a FormatProvider, or creates typed
 * serializers.
 */
namespace DraneZo
{
	internal interface ISerializer2
	{
		TypedSerializer<T> CreateSerializer<T>();

		string Serialize<T>(T p0);

		string Serialize<T>(T p0, FormatProvider p1);
	}
}
