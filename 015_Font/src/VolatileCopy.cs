/*
 * Static helpers that move a value through two volatile static fields, and clear arrays through
 * Array.Clear.
 */
using System;

internal static class VolatileCopy
{
	private static volatile int sharedSource;

	private static volatile int sharedTarget;

	public static void ReadSharedByte(ref byte value)
	{
		// Each reader loads sharedSource narrowed to the parameter's width and stores the result
		// back into sharedTarget; nothing in this class assigns sharedSource.
		value = (byte)sharedSource;
		sharedTarget = value;
	}

	public static void ReadSharedInt(ref int value)
	{
		value = sharedSource;
		sharedTarget = value;
	}

	public static void ReadSharedLong(ref long value)
	{
		value = sharedSource;
		// Only the low 32 bits of the long are stored back into sharedTarget.
		sharedTarget = (int)value;
	}

	public static void ReadSharedChar(ref char value)
	{
		value = (char)sharedSource;
		sharedTarget = value;
	}

	public static void ClearRange(Array array, int index, int length)
	{
		// Array.Clear sets the range to each element type's default value: zero, null or false.
		Array.Clear(array, index, length);
	}

	public static void ClearArray(Array array)
	{
		// Clears every element, across all dimensions of a multi-dimensional array.
		ClearRange(array, 0, array.Length);
	}
}
