/*
 * Helpers for script argument arrays: bounds-checked reads that fall back to a default, and a
 * copying skip.
 */
using System;

internal static class ValueArrayExtensions
{
	public static readonly ScriptValue[] EmptyValues = new ScriptValue[0];

	public static ScriptValue[] Normalize(ScriptValue[] values)
	{
		return values;
	}

	public static ScriptValue GetOrDefault(this ScriptValue[] values, int index, ScriptValue defaultValue)
	{
		// The unsigned cast puts negative indexes out of range too, so -1 yields the default.
		if ((uint)index < (uint)values.Length)
		{
			return values[index];
		}
		return defaultValue;
	}

	public static ScriptValue GetOrDefault(this ScriptValue[] values, int index)
	{
		return GetOrDefault(values, index, ScriptValue.Undefined);
	}

	public static ScriptValue[] Skip(this ScriptValue[] values, int count)
	{
		// A count at or past the length gives an empty array; 5 values skipping 2 copies the last
		// 3.
		int length = values.Length - count;
		if (length <= 0)
		{
			return new ScriptValue[0];
		}
		ScriptValue[] array = new ScriptValue[length];
		Array.Copy(values, count, array, 0, length);
		return array;
	}
}
