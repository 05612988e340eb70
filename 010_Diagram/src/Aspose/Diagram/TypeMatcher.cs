/*
 * Compares two Type objects by structure and reports how many levels matched.
 */
using System;
namespace Aspose.Diagram
{
	internal static class TypeMatcher
	{
		/// <summary>
		/// Returns true on a match and sets score. Identical types score 1. By-ref, pointer and
		/// array pairs take their element types' score. Generic pairs score one plus the sum of the
		/// scores of their matching arguments.
		/// </summary>
		public static bool MatchTypes(Type first, Type second, out int score)
		{
			// Starting at 0 means every false result, including those from recursive calls, leaves
			// score at 0.
			score = 0;
			bool result;
			if (first == second)
			{
				score = 1;
				result = true;
			}
			else if (first == null || second == null)
			{
				result = false;
			}
			else if (first.IsByRef)
			{
				if (!second.IsByRef)
				{
					result = false;
				}
				else
				{
					result = TypeMatcher.MatchTypes(first.GetElementType(), second.GetElementType(), out score);
				}
			}
			else if (second.IsByRef)
			{
				result = false;
			}
			else if (first.IsPointer)
			{
				if (!second.IsPointer)
				{
					result = false;
				}
				else
				{
					result = TypeMatcher.MatchTypes(first.GetElementType(), second.GetElementType(), out score);
				}
			}
			else if (second.IsPointer)
			{
				result = false;
			}
			else if (first.IsArray)
			{
				if (!second.IsArray)
				{
					result = false;
				}
				else if (first.GetArrayRank() != second.GetArrayRank())
				{
					result = false;
				}
				else
				{
					result = TypeMatcher.MatchTypes(first.GetElementType(), second.GetElementType(), out score);
				}
			}
			else if (second.IsArray)
			{
				result = false;
			}
			else if (first.IsGenericType != second.IsGenericType)
			{
				result = false;
			}
			else
			{
				if (first.IsGenericType)
				{
					// Open definitions are compared, so a closed type and its own open definition
					// pass this check.
					Type type = first.IsGenericTypeDefinition ? first : first.GetGenericTypeDefinition();
					Type type2 = second.IsGenericTypeDefinition ? second : second.GetGenericTypeDefinition();
					if (type != type2)
					{
						return false;
					}
					Type[] genericArguments = first.GetGenericArguments();
					Type[] genericArguments2 = second.GetGenericArguments();
					if (genericArguments.Length != genericArguments2.Length)
					{
						return false;
					}
					// A mismatched argument adds nothing but does not fail the match. Example:
					// Dictionary<int,string> against Dictionary<int,object> adds 1 for int and 0
					// for the second pair, then 1 more below, giving true with score 2.
					for (int i2 = 0; i2 < genericArguments.Length; i2++)
					{
						int num;
						if (TypeMatcher.MatchTypes(genericArguments[i2], genericArguments2[i2], out num))
						{
							score += num;
						}
					}
				}
				else if (first != second)
				{
					return false;
				}
				score++;
				result = true;
			}
			return result;
		}
	}
}
