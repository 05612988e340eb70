internal static class ArrayExtensions2
{
   /// <summary>
   /// Offset and count are passed to ArraySlice2 as given; this method checks no bounds.
   /// </summary>
   public static ArraySlice2<T> Slice<T>(this T[] array, int offset, int count)
	{
		return new ArraySlice2<T>(array, offset, count);
	}
}
