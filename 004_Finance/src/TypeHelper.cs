/*
 * Static reflection helpers. They hold type constants, strip element types, and convert array,
 * by-ref and pointer wrappers to and from a stack of IndexRange entries, where Start 0 marks a
 * pointer, 1 a by-ref and 2 an array whose rank is End. GetTypeModifiers and ParseTypeModifiers
 * build such a stack from a Type or from a type-name string, pushing the outermost wrapper first.
 * ApplyTypeModifiers pops it to rebuild the wrappers innermost first around an element type.
 * GetTypeCode maps a type to an integer through a fixed table and then fallbacks.
 */
using System;
using System.Collections.Generic;

using System.Reflection;

internal static class TypeHelper
{
    #region Fields

	public static readonly Type ObjectType = typeof(Object);
	public static readonly Type BaseValueType = typeof(ValueType);
	public static readonly Type BaseEnumType = typeof(Enum);
	public static readonly Type NullableTypeDefinition = typeof(Nullable<>);
	public static readonly Type VoidType = typeof(void);

	public static readonly Assembly LibraryAssembly = typeof(TypeHelper).Assembly;
    #endregion

    #region Type

    /// <summary>
    /// True only for a constructed Nullable such as int?, not for the open Nullable&lt;&gt;
    /// definition itself.
    /// </summary>
    public static bool IsNullableType(Type x)
    {
        return x.IsGenericType && 
            !x.IsGenericTypeDefinition && 
            x.GetGenericTypeDefinition() == NullableTypeDefinition;
    }
    
    /// <summary>
    /// For example, int[][]&amp; unwraps through every level down to int.
    /// </summary>
    public static Type GetRootElementType(Type type)
    {
        // 遍历元素类型直至没有元素
        while (type.HasElementType)
            type = type.GetElementType();
        return type;
    }

	/// <summary>
	/// For example, int&amp; gives int and int[]&amp; gives int[], while int[] comes back
	/// unchanged; at most one level is removed.
	/// </summary>
	public static Type GetElementTypeUnlessArray(Type type)
	{
		// 对于非数组类型，剥离元素类型（保留数组封装类型）
		if (type.HasElementType && !type.IsArray)
			type = type.GetElementType();
		return type;
	}

	public static Stack<IndexRange> GetTypeModifiers(Type type)
	{
		// 联合数组元素类型，引用类型、指针类型，构造当前类型的等效封装类构造方法
		var stack = new Stack<IndexRange>();

		Type subType = type;
		// 当前类型的所有数组类型、引用类型、指针类型入栈保存
		while (true)
		{
			// Outermost first: for Int32[,][] the stack gets the rank-1 array, then the rank-2
			// array, so popping rebuilds Int32[,] before adding [].
			if (subType.IsArray)
				stack.Push(new IndexRange { Start = 2, End = subType.GetArrayRank() });
			else if (subType.IsByRef)
				stack.Push(new IndexRange { Start = 1 });
			else if (subType.IsPointer)
				stack.Push(new IndexRange { Start = 0 });
			else
				break;
			subType = subType.GetElementType();
		}
		return stack;
	}

    public static Stack<IndexRange> ParseTypeModifiers(string typeName)
    {
        // 剥离最外层的维度部分（由末尾的多个 [] 标识）
        string elemTypeName = typeName;
		int i;
		var typeStack = new Stack<IndexRange>();
        while (true)
        {
            if (elemTypeName.EndsWith("&", StringComparison.Ordinal))
            {
                typeStack.Push(new IndexRange { Start = 1 });
                elemTypeName = elemTypeName.Substring(0, elemTypeName.Length - 1);
            }
            else if (elemTypeName.EndsWith("*", StringComparison.Ordinal))
            {
                typeStack.Push(new IndexRange { Start = 0 });
                elemTypeName = elemTypeName.Substring(0, elemTypeName.Length - 1);
            }
            else if (elemTypeName.EndsWith("[]", StringComparison.Ordinal))
            {
                typeStack.Push(new IndexRange { Start = 2, End = 1 });
                elemTypeName = elemTypeName.Substring(0, elemTypeName.Length - 2);
            }
            else if (elemTypeName.EndsWith("]", StringComparison.Ordinal))
            {
				// 统计维度数量
				int rank = 1;
				// 最外层的维度部分左侧位置
				int left = -1;
				// Scans back from just before the closing ] counting commas, and setting i to -1
				// ends the scan at the first [. Any other character, such as * or the nested
				// brackets of a generic argument list, throws.
				for (i = elemTypeName.Length - 2; i >= 0; i--)
				{
					switch (elemTypeName[i])
					{
						case ',':
							rank++;
							break;
						case '[':
							left = i;
							i = -1;
							break;
						default:
							throw new InvalidOperationException();
					}
				}

				// 否则，类型名称中缺少左侧的 [
				if (left < 0)
					throw new InvalidOperationException();

				// 保留去除后续的数组维度（仅保留元素类型名称）
				elemTypeName = elemTypeName.Substring(0, left);
                typeStack.Push(new IndexRange { Start = 2, End = rank });
            }
            
            // 此时，不再有可以剥离的外部维度了
            else
                break;
        } // while

        return typeStack;
    }

    public static Type ApplyTypeModifiers(Type elemType, Stack<IndexRange> dims)
    {
        Type type = elemType;
        // 依次弹出外部维度要素，构造合法数组类型
        while (dims.Count > 0)
        {
            IndexRange dim = dims.Pop();
            // Entries with a Start other than 0, 1 or 2 are popped and ignored; the stack is empty
            // on return.
            switch (dim.Start)
            {
                case 1:
                    type = type.MakeByRefType();
                    break;
                case 2:
                    if (dim.End == 1)
                        type = type.MakeArrayType();
                    else
                        type = type.MakeArrayType(dim.End);
                    break;
                case 0:
                    type = type.MakePointerType();
                    break;
            }
        } // while

        return type;
    }

    #endregion

    #region 类型码映射表

    static class TypeCodeTable
    {
        public static readonly Dictionary<Type, int> TypeCodes = new Dictionary<Type, int>
        { 
			{ typeof(object), 7 },
			{ typeof(byte), 12 },
			{ typeof(sbyte), 17 },
			{ typeof(Int16), 26 },
			{ typeof(Int32), 1 },
			{ typeof(Int64), 13 },
			{ typeof(UInt16), 16 },
			{ typeof(UInt32), 3 },
			{ typeof(UInt64), 14 },
			{ typeof(IntPtr), 0 },
			{ typeof(UIntPtr), 20 },
			{ typeof(Single), 22 },
			{ typeof(Double), 8 },
			{ typeof(Boolean), 15 },
			{ typeof(Char), 6 },
			{ typeof(String), 10 }
		};
    }

    /// <summary>
    /// Table entries win first; otherwise arrays, enums, nullable value types, other value types
    /// and everything else get fixed codes, checked in that order. For example, int? is not in the
    /// table and is a value type but not an enum, so it gets 5.
    /// </summary>
    public static int GetTypeCode(Type type)
    {
        int typecode;
        if (TypeCodeTable.TypeCodes.TryGetValue(type, out typecode))
            return typecode;

        if (type.IsArray)
            return 9;

        if (type.IsValueType)
        {
            // 可空类型，不在映射表中单独列出了
            if (type.IsSubclassOf(TypeHelper.BaseEnumType))
                return 19;
			if (TypeHelper.IsNullableType(type))
				return 5;
			return 25;
		}

        return 4;
    }

    #endregion
}
