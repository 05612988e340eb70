/*
 * Tests whether two types have the same shape, reporting through secondIndex how many levels
 * matched. By-ref, pointer and array types must match in kind, and arrays in rank, on both sides
 * before their element types are compared recursively. Generic types must share a definition and
 * argument count, and each matching argument adds its count. Every false result leaves secondIndex
 * at 0.
 */
using System;

internal static class TypeMatcher
{
	public static bool TryMatchTypes(Type first, Type second, out int secondIndex)
	{
		secondIndex = 0;
		// Identical types, including two nulls, match at once with a count of 1.
		if (first == second)
		{
			secondIndex = 1;

			return true;
		}

		if (first == null || second == null)
		{
			return false;
		}

		if (first.IsByRef)
		{
			if (!second.IsByRef)
			{
				return false;
			}

			return TryMatchTypes(first.GetElementType(), second.GetElementType(), out secondIndex);
		}

		if (second.IsByRef)
		{
			return false;
		}

		if (first.IsPointer)
		{
			if (!second.IsPointer)
			{
				return false;
			}

			return TryMatchTypes(first.GetElementType(), second.GetElementType(), out secondIndex);

		}

		if (second.IsPointer)
		{
			return false;
		}

		if (first.IsArray)
		{
			if (!second.IsArray)
			{
				return false;
			}
			if (first.GetArrayRank() != second.GetArrayRank())
			{
				return false;
			}

			return TryMatchTypes(first.GetElementType(), second.GetElementType(), out secondIndex);
		}

		if (second.IsArray)
		{
			return false;
		}

		if (first.IsGenericType != second.IsGenericType)
		{
			return false;
		}

		if (first.IsGenericType)
		{
			Type definitionFirst = first.IsGenericTypeDefinition
				? first : first.GetGenericTypeDefinition();
			Type definitionSecond = second.IsGenericTypeDefinition
				? second : second.GetGenericTypeDefinition();
			if (definitionFirst != definitionSecond)
			{
				return false;
			}

			Type[] args_first = first.GetGenericArguments();
			Type[] args_second = second.GetGenericArguments();
			if (args_first.Length != args_second.Length)
			{
				return false;
			}

			// Arguments that fail to match add nothing but do not fail the overall match:
			// List<int> against List<string> returns true with 1, while List<List<int>> against
			// List<List<string>> gives 2.
			for (int index = 0; index < args_first.Length; index++)
				if (TryMatchTypes(args_first[index], args_second[index], out int index2))
				{
					secondIndex += index2;
				}
		}
		else
		{
			if (first != second)
			{
				return false;
			}
		}

		secondIndex++;

		return true;
	}
}
