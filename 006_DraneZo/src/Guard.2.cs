using System;
using System.Collections.Generic;

internal static class Guard
{
	public static Exception NewInvalidOperation()
	{
		// The exception is returned, not thrown, so the caller must throw it.
		return new InvalidOperationException("Sequence contains no matching elements");
	}

	public static void ThrowIfFalse(bool condition, string paramName)
	{
		if (!condition)
		{
			// The message always speaks of an enumeration value, whatever condition failed.
			throw Guard.InvalidValue(paramName);
		}
	}

	public static void ThrowIfNull(object value, string paramName)
	{
		if (value == null)
		{
			throw Guard.NullArgument(paramName);
		}
	}

	public static void ThrowIfEmpty<T>(ICollection<T> collection, string paramName)
	{
		// A null collection raises ArgumentNullException before the empty check runs.
		Guard.ThrowIfNull(collection, paramName);
		if (collection.Count == 0)
		{
			throw new ArgumentException("Empty collection not allowed", paramName);
		}
	}

	private static Exception InvalidValue(string paramName)
	{
		return new ArgumentException("Not a valid value for enumeration", paramName);
	}

	private static Exception NullArgument(string paramName)
	{
		return new ArgumentNullException(paramName);
	}
}
