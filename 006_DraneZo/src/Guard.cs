/*
 * Argument and state checks that throw standard exceptions carrying messages from StringDecoder2.
 * The ThrowIf methods return normally when the check passes, and CreateInvalidState only builds
 * its exception for the caller to throw.
 */
using System;
using System.Collections.Generic;

internal static class Guard
{
	public static Exception CreateInvalidState()
	{
		return new InvalidOperationException(StringDecoder2.GetString(1580451453));
	}

	public static void ThrowIfFalse(bool condition, string paramName)
	{
		if (!condition)
		{
			throw Guard.CreateArgumentException(paramName);
		}
	}

	public static void ThrowIfNull(object value, string paramName)
	{
		if (value == null)
		{
			throw Guard.CreateArgumentNullException(paramName);
		}
	}

	public static void ThrowIfEmpty<T>(ICollection<T> collection, string paramName)
	{
		// A null collection fails here with ArgumentNullException before Count is read, so null
		// and empty are reported as different exceptions.
		Guard.ThrowIfNull(collection, paramName);
		if (collection.Count == 0)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580451355), paramName);
		}
	}

	private static Exception CreateArgumentException(string paramName)
	{
		return new ArgumentException(StringDecoder2.GetString(1580451383), paramName);
	}

	private static Exception CreateArgumentNullException(string paramName)
	{
		return new ArgumentNullException(StringDecoder2.GetString(1580451546));
	}
}
