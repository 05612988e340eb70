/*
 * Reflection helpers for the shape of a type. GetTypeSuffixes peels array, by-ref and pointer
 * layers off a Type into a stack. ParseTypeSuffixes builds the same kind of stack from the suffix
 * characters at the end of a type-name string. ApplyTypeSuffixes pops such a stack to put the
 * layers back onto a base type. Each entry keeps the suffix kind in LowBound and, for arrays, the
 * rank in HighBound. GetTypeCode maps a Type to an integer through a fixed table, with fallbacks
 * by category.
 */
using System;
using System.Collections.Generic;

static class TypeHelper
{
    /// <summary>
    /// Suffix kinds stored in IntPair2.LowBound. ApplyTypeSuffixes switches on these same values.
    /// </summary>
    private const int PointerSuffix = 0;
    private const int ByRefSuffix = 1;
    private const int ArraySuffix = 2;

    public static readonly Type ObjectType = typeof(object);
    public static readonly Type ValueTypeType = typeof(ValueType);
    public static readonly Type EnumType = typeof(Enum);
    public static readonly Type NullableType = typeof(Nullable<>);
    public static readonly Type VoidType = typeof(void);
    public static readonly System.Reflection.Assembly HostAssembly = typeof(TypeHelper).Assembly;

    public static bool IsNullableType(Type t)
    {
        // Only closed Nullable<T> types qualify; the open definition Nullable<> itself returns
        // false.
        return t.IsGenericType && !t.IsGenericTypeDefinition && t.GetGenericTypeDefinition() == NullableType;
    }

    /// <summary>
    /// Strips every element layer, for example int[][] yields int.
    /// </summary>
    public static Type GetRootElementType(Type t)
    {
        while (t.HasElementType)
            t = t.GetElementType();

        return t;
    }

    public static Type GetElementTypeUnlessArray(Type t)
    {
        // Strips one layer, and only from by-ref or pointer types; arrays come back unchanged.
        if (t.HasElementType && !t.IsArray)
            t = t.GetElementType();

        return t;
    }

    public static Stack<IntPair2> GetTypeSuffixes(Type t)
    {
        var stack = new Stack<IntPair2>();

        var arr = t;
        // Layers are pushed outermost first, so the innermost ends on top, and popping rebuilds
        // from the inside out. For example, int[]& pushes ByRef and then Array of rank 1. Applying
        // that stack to int makes int[] and then int[]&.
        while (true)
        {
            if (arr.IsArray)
                stack.Push(new IntPair2 { LowBound = ArraySuffix, HighBound = arr.GetArrayRank() });
            else if (arr.IsByRef)
                stack.Push(new IntPair2 { LowBound = ByRefSuffix });
            else if (arr.IsPointer)
                stack.Push(new IntPair2 { LowBound = PointerSuffix });
            else
                break;

            arr = arr.GetElementType();
        }

        return stack;
    }

    public static Stack<IntPair2> ParseTypeSuffixes(string arraySpec)
    {
        // Suffixes are removed from the end of the string, so the outermost is pushed first. This
        // gives the same stack order as GetTypeSuffixes for ApplyTypeSuffixes.
        var val = arraySpec;
        var stack = new Stack<IntPair2>();

        while (true)
        {
            if (val.EndsWith(StringTable.GetString2(-231418275), StringComparison.Ordinal))
            {
                stack.Push(new IntPair2 { LowBound = ByRefSuffix });
                // The by-ref and pointer suffixes are one character each; the plain array suffix
                // at 1094 is two.
                val = val.Substring(0, val.Length - 1);
                continue;
            }

            if (val.EndsWith(StringTable.GetString2(-231418283), StringComparison.Ordinal))
            {
                stack.Push(new IntPair2 { LowBound = PointerSuffix });
                val = val.Substring(0, val.Length - 1);
                continue;
            }

            if (val.EndsWith(StringTable.GetString2(-231418323), StringComparison.Ordinal))
            {
                stack.Push(new IntPair2 { LowBound = ArraySuffix, HighBound = 1 });
                val = val.Substring(0, val.Length - 2);
                continue;
            }

            if (val.EndsWith(StringTable.GetString2(-231418330), StringComparison.Ordinal))
            {
                // Scans backwards from the second-to-last character, counting commas until '['.
                // Any other character throws, and so does reaching the start without a '['. The
                // rank is the comma count plus one, so two commas give rank 3.
                var dimensions = 1;
                var idx = -1;

                for (var i = val.Length - 2; i >= 0; i--)
                {
                    if (val[i] == ',')
                        dimensions++;
                    else if (val[i] == '[')
                    {
                        idx = i;
                        break;
                    }
                    else
                        throw new InvalidOperationException(StringTable.GetString2(-231418305));
                }

                if (idx < 0)
                    throw new InvalidOperationException(StringTable.GetString2(-231418355));

                val = val.Substring(0, idx);
                stack.Push(new IntPair2 { LowBound = ArraySuffix, HighBound = dimensions });
                continue;
            }

            // Stops at the first ending that matches no suffix. The remaining base name is not
            // returned, only the stack.
            break;

        }

        return stack;
    }

    public static Type ApplyTypeSuffixes(Type t, Stack<IntPair2> i)
    {
        while (i.Count > 0)
        {
            var chain = i.Pop();
            // Kinds other than the three constants are popped and ignored.
            switch (chain.LowBound)
            {
                case ArraySuffix:
                    // Rank 1 uses MakeArrayType() because MakeArrayType(1) produces a
                    // multidimensional rank-1 array type, not a vector.
                    if (chain.HighBound == 1)
                        t = t.MakeArrayType();
                    else
                        t = t.MakeArrayType(chain.HighBound);

                    break;

                case ByRefSuffix:
                    t = t.MakeByRefType();
                    break;

                case PointerSuffix:
                    t = t.MakePointerType();
                    break;
            }
        }

        return t;
    }

    private static class TypeCodeMap
    {
        /// <summary>
        /// Only these exact types hit the table; any other type falls through to the category
        /// checks in GetTypeCode.
        /// </summary>
        public static readonly Dictionary<Type, int> CodeByType = new Dictionary<Type, int>
        {
            { typeof(object), 7 },
            { typeof(byte), 12 },
            { typeof(sbyte), 17 },
            { typeof(short), 26 },
            { typeof(int), 1 },
            { typeof(long), 13 },
            { typeof(ushort), 16 },
            { typeof(uint), 3 },
            { typeof(ulong), 14 },
            { typeof(IntPtr), 0 },
            { typeof(UIntPtr), 20 },
            { typeof(float), 22 },
            { typeof(double), 8 },
            { typeof(bool), 15 },
            { typeof(char), 6 },
            { typeof(string), 10 },
        };
    }

    public static int GetTypeCode(Type t)
    {
        int typeCode;
        // The table is checked first, then arrays, then value types, which split into enums,
        // Nullable<T> and other structs; everything else gets 4. For example, typeof(int?) is not
        // in the table, is a value type, is not an enum, and is a closed Nullable, so it returns
        // 5.
        if (TypeCodeMap.CodeByType.TryGetValue(t, out typeCode))
            return typeCode;
        else if (t.IsArray)
            return 9;
        else if (t.IsValueType)
        {
            if (t.IsSubclassOf(EnumType))
                return 19;
            else if (IsNullableType(t))
                return 5;
            else
                return 25;
        }
        else
            return 4;
    }
}
