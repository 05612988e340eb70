/*
 * Reflection helpers that map a Type to a small integer code, and split and rebuild the array,
 * by-reference and pointer wrappers around a type. BuildModifierStack (from a Type) and
 * ParseModifierStack (from a name) both push the outermost wrapper first. ApplyModifiers then pops
 * and applies the innermost first onto a base type, which rebuilds the original layering.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class TypeHelper
{
	private static class TypeCodes
	{
		/// <summary>
		/// These codes are checked first by GetTypeCode, and the same numbers appear as entry kinds
		/// in the MergeFrom switches, such as 17 for object references and 15 for nint.
		/// </summary>
		public static readonly Dictionary<Type, int> CodeByType = new Dictionary<Type, int>
		{
			{
				typeof(object),
				17
			},
			{
				typeof(byte),
				12
			},
			{
				typeof(sbyte),
				20
			},
			{
				typeof(short),
				16
			},
			{
				typeof(int),
				7
			},
			{
				typeof(long),
				22
			},
			{
				typeof(ushort),
				26
			},
			{
				typeof(uint),
				19
			},
			{
				typeof(ulong),
				25
			},
			{
				typeof(nint),
				15
			},
			{
				typeof(nuint),
				6
			},
			{
				typeof(float),
				24
			},
			{
				typeof(double),
				8
			},
			{
				typeof(bool),
				14
			},
			{
				typeof(char),
				3
			},
			{
				typeof(string),
				9
			}
		};
	}

	public static readonly Type ObjectType = typeof(object);

	public static readonly Type ValueTypeType = typeof(ValueType);

	public static readonly Type EnumType = typeof(Enum);

	public static readonly Type NullableType = typeof(Nullable<>);

	public static readonly Type VoidType = typeof(void);

	public static readonly Assembly ExecutingAssembly = typeof(TypeHelper).Assembly;

	public static bool IsNullableType(Type type)
	{
		// Only a constructed Nullable<T> matches, while the open definition Nullable<> is excluded
		// by the IsGenericTypeDefinition test.
		if (type.IsGenericType && !type.IsGenericTypeDefinition && (object)type.GetGenericTypeDefinition() == NullableType)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unwraps every level, e.g. int[][] and a by-ref to int* both end at int.
	/// </summary>
	public static Type GetRootElementType(Type type)
	{
		while (type.HasElementType)
		{
			type = type.GetElementType();
		}
		return type;
	}

	/// <summary>
	/// Removes one by-ref or pointer level but leaves arrays unchanged: int&amp; gives int, while
	/// int[] stays int[].
	/// </summary>
	public static Type StripOneElementType(Type type)
	{
		if (type.HasElementType && !type.IsArray)
		{
			type = type.GetElementType();
		}
		return type;
	}

	public static Stack<TypeModifier> BuildModifierStack(Type type)
	{
		Stack<TypeModifier> stack = new Stack<TypeModifier>();
		Type current = type;
		while (true)
		{
			TypeModifier item = default(TypeModifier);
			if (current.IsArray)
			{
				item.Kind = 1;
				item.Rank = current.GetArrayRank();
				stack.Push(item);
			}
			else if (current.IsByRef)
			{
				item.Kind = 2;
				stack.Push(item);
			}
			else
			{
				// A type that is neither array, by-ref nor pointer ends the walk and is not
				// pushed.
				if (!current.IsPointer)
				{
					break;
				}
				item.Kind = 0;
				stack.Push(item);
			}
			current = current.GetElementType();
		}
		return stack;
	}

	public static Stack<TypeModifier> ParseModifierStack(string name)
	{
		string text = name;
		Stack<TypeModifier> stack = new Stack<TypeModifier>();
		while (true)
		{
			TypeModifier item = default(TypeModifier);
			// Each matched suffix is cut off by the length this code removes: one character for
			// the first two cases and two for the third.
			if (text.EndsWith(StringDecoder.GetString(1905224120), StringComparison.Ordinal))
			{
				item.Kind = 2;
				stack.Push(item);
				text = text.Substring(0, text.Length - 1);
			}
			else if (text.EndsWith(StringDecoder.GetString(1905224128), StringComparison.Ordinal))
			{
				item.Kind = 0;
				stack.Push(item);
				text = text.Substring(0, text.Length - 1);
			}
			else if (text.EndsWith(StringDecoder.GetString(1905224136), StringComparison.Ordinal))
			{
				item.Kind = 1;
				item.Rank = 1;
				stack.Push(item);
				text = text.Substring(0, text.Length - 2);
			}
			else
			{
				// For the last suffix, the loop scans backwards from the second-to-last character,
				// adding one to the rank per comma until it reaches the opening bracket. For
				// example, two commas give rank 3. Any other character throws, and so does
				// reaching the start without a bracket.
				if (!text.EndsWith(StringDecoder.GetString(1905224145), StringComparison.Ordinal))
				{
					break;
				}
				int rank = 1;
				int start = -1;
				for (int i = text.Length - 2; i >= 0; i--)
				{
					switch (text[i])
					{
					case ',':
						rank++;
						break;
					case '[':
						start = i;
						// Setting i to -1 makes the loop's decrement and test end the scan.
						i = -1;
						break;
					default:
						throw new InvalidOperationException(StringDecoder.GetString(1905224158));
					}
				}
				if (start < 0)
				{
					throw new InvalidOperationException(StringDecoder.GetString(1905224168));
				}
				text = text.Substring(0, start);
				item.Kind = 1;
				item.Rank = rank;
				stack.Push(item);
			}
		}
		return stack;
	}

	public static Type ApplyModifiers(Type type, Stack<TypeModifier> modifiers)
	{
		Type result = type;
		while (modifiers.Count > 0)
		{
			TypeModifier modifier = modifiers.Pop();
			switch (modifier.Kind)
			{
			case 1:
				// Rank 1 uses MakeArrayType() for a vector (T[]), because MakeArrayType(1) yields
				// a distinct multi-dimensional array type of rank 1.
				result = ((modifier.Rank != 1) ? result.MakeArrayType(modifier.Rank) : result.MakeArrayType());
				break;
			case 2:
				result = result.MakeByRefType();
				break;
			case 0:
				result = result.MakePointerType();
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The table wins first, so string gives 9 rather than 11. Then arrays give 0, enums 2,
	/// Nullable&lt;T&gt; 5, other value types 10, and everything else 11.
	/// </summary>
	public static int GetTypeCode(Type type)
	{
		if (TypeCodes.CodeByType.TryGetValue(type, out var value))
		{
			return value;
		}
		if (type.IsArray)
		{
			return 0;
		}
		if (type.IsValueType)
		{
			if (type.IsSubclassOf(EnumType))
			{
				return 2;
			}
			if (IsNullableType(type))
			{
				return 5;
			}
			return 10;
		}
		return 11;
	}
}
