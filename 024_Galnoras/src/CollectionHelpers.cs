/*
 * Static helpers that return an array's first element or report whether an array or list has any
 * items; each throws ArgumentNullException, with no parameter name, when given null.
 */
using System;
using System.Collections.Generic;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal static class CollectionHelpers
{
	/// <summary>
	///     Первый элемент.
	/// </summary>
	/// <typeparam name="T">Тип.</typeparam>
	/// <param name="array">массив.</param>
	/// <returns>1-ый.</returns>
	/// <exception cref="ArgumentNullException">
	///     <paramref name="array"/> is <see langword="null"/>.
	/// </exception>
	internal static T FirstOrDefault<T>(T[] array)
	{
		if (array == null)
		{
			throw new ArgumentNullException();
		}

		// An empty array yields default(T), so a result of null or 0 can't be told apart from a
		// stored default value.
		return array.Length == 0 ? default(T) : array[0];
	}

	internal static bool AnyItems<T>(List<T> list)
	{
		if (list == null)
		{
			throw new ArgumentNullException();
		}

		// Only the count is read, so a list holding only null entries still counts as non-empty.
		return list.Count != 0;
	}

	internal static bool AnyElements<T>(T[] array)
	{
		if (array == null)
		{
			throw new ArgumentNullException();
		}

		return array.Length != 0;
	}
}
