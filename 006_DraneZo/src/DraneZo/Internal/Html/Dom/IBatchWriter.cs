/*
 * Writes an array of items at once; contravariant in T, so a writer for a base type can stand in
 * where one for a derived type is expected.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IBatchWriter<in T> where T : IEngineProvider
	{
		void WriteBatch(T[] items);
	}
}
