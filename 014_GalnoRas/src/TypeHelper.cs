/*
 * Reflection helpers for taking composite types apart and building them again. The array, by-ref
 * and pointer layers of a type are recorded as a stack of TypeModifier entries: Kind 2 is an array
 * with its rank, 1 is by-ref and 0 is a pointer. The stack is built either by walking a Type or by
 * stripping suffixes off a type name. ApplyTypeModifiers pops the stack onto a base type to
 * rebuild the composite. GetTypeCode maps a type to an integer code through a fixed table with
 * category fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class TypeHelper
{
    public static readonly Type ObjectType = typeof(object);
    public static readonly Type ValueTypeType = typeof(ValueType);
    public static readonly Type EnumType = typeof(Enum);
    public static readonly Type NullableType = typeof(Nullable<>);
    public static readonly Type VoidType = typeof(void);
    public static readonly Assembly DeclaringAssembly = typeof(TypeHelper).Assembly;

    public static bool IsNullableType(Type type)
    {
        // The generic-definition check excludes the open Nullable<> itself, so only closed forms
        // such as int? count.
        return type.IsGenericType && !type.IsGenericTypeDefinition && type.GetGenericTypeDefinition() == NullableType;
    }

    public static Type GetRootElementType(Type type)
    {
        // Peels every array, pointer and by-ref layer, so int[][] becomes int.
        while (type.HasElementType)
        {
            type = type.GetElementType();
        }
        return type;
    }

    public static Type GetNonArrayElementType(Type type)
    {
        // Unwraps only one by-ref or pointer layer and leaves arrays alone: ref int[] yields
        // int[], and int[] comes back unchanged.
        if (type.HasElementType && !type.IsArray)
        {
            type = type.GetElementType();
        }
        return type;
    }

    public static Stack<TypeModifier> GetTypeModifiers(Type type)
    {
        var modifiers = new Stack<TypeModifier>();
        Type current = type;
        while (true)
        {
            if (current.IsArray)
            {
                modifiers.Push(new TypeModifier { Kind = 2, Rank = current.GetArrayRank() });
            }
            else if (current.IsByRef)
            {
                modifiers.Push(new TypeModifier { Kind = 1 });
            }
            else
            {
                if (!current.IsPointer)
                {
                    // The walk stops at the first plain type, and that root type is not recorded.
                    break;
                }
                modifiers.Push(new TypeModifier { Kind = 0 });
            }
            current = current.GetElementType();
        }
        return modifiers;
    }

    public static Stack<TypeModifier> ParseTypeModifiers(string typeName)
    {
        string name = typeName;
        var modifiers = new Stack<TypeModifier>();
        while (true)
        {
            if (name.EndsWith(ResourceStrings.GetString(1061110566), StringComparison.Ordinal))
            {
                modifiers.Push(new TypeModifier { Kind = 1 });
                // Each branch trims the name by the suffix length it assumes: one character here
                // and in the next branch, two in the rank-1 array branch.
                name = name.Substring(0, name.Length - 1);
            }
            else if (name.EndsWith(ResourceStrings.GetString(1061110574), StringComparison.Ordinal))
            {
                modifiers.Push(new TypeModifier { Kind = 0 });
                name = name.Substring(0, name.Length - 1);
            }
            else if (name.EndsWith(ResourceStrings.GetString(1061110742), StringComparison.Ordinal))
            {
                modifiers.Push(new TypeModifier { Kind = 2, Rank = 1 });
                name = name.Substring(0, name.Length - 2);
            }
            else
            {
                if (!name.EndsWith(ResourceStrings.GetString(1061110745), StringComparison.Ordinal))
                {
                    break;
                }
                // Scans backwards from the character before the last one, with rank starting at 1.
                // Each ',' adds one until '[' is found, so a bracket holding one comma gives rank
                // 2, and the name is cut at that '['.
                int rank = 1;
                int start = -1;
                for (int i = name.Length - 2; i >= 0; i--)
                {
                    switch (name[i])
                    {
                        case ',':
                            rank++;
                            break;
                        case '[':
                            start = i;
                            i = -1;
                            break;
                        default:
                            // Any character other than ',' inside the brackets is rejected, as is
                            // a missing '['.
                            throw new InvalidOperationException(ResourceStrings.GetString(1061110720));
                    }
                }
                if (start < 0)
                {
                    throw new InvalidOperationException(ResourceStrings.GetString(1061110774));
                }
                name = name.Substring(0, start);
                modifiers.Push(new TypeModifier { Kind = 2, Rank = rank });
            }
        }
        return modifiers;
    }

    public static Type ApplyTypeModifiers(Type type, Stack<TypeModifier> modifiers)
    {
        Type result = type;
        while (modifiers.Count > 0)
        {
            // Both producers push the outermost layer first. For int[,][] the rank-2 entry is on
            // top, so int becomes int[,] and then int[,][].
            TypeModifier modifier = modifiers.Pop();
            switch (modifier.Kind)
            {
                case 2:
                    // Rank 1 uses the parameterless MakeArrayType, which gives a vector such as
                    // int[]. MakeArrayType(1) would build a separate multidimensional rank-1 type,
                    // so this keeps the round trip from GetTypeModifiers exact.
                    if (modifier.Rank == 1)
                    {
                        result = result.MakeArrayType();
                    }
                    else
                    {
                        result = result.MakeArrayType(modifier.Rank);
                    }
                    break;
                case 1:
                    result = result.MakeByRefType();
                    break;
                case 0:
                    result = result.MakePointerType();
                    break;
            }
        }
        return result;
    }

    public static int GetTypeCode(Type type)
    {
        int code;
        // Table entries are checked first, so object and string get their own codes before the
        // reference-type fallback.
        if (TypeCodeLookup.Codes.TryGetValue(type, out code))
        {
            return code;
        }
        if (type.IsArray)
        {
            return 9;
        }
        if (type.IsValueType)
        {
            // Enums are checked before Nullable, so every enum gets one code whatever its
            // underlying type.
            if (type.IsSubclassOf(EnumType))
            {
                return 19;
            }
            if (IsNullableType(type))
            {
                return 5;
            }
            return 25;
        }
        // Reference types not in the table, except arrays, fall through to here.
        return 4;
    }

    private static class TypeCodeLookup
    {
        public static readonly Dictionary<Type, int> Codes;

        /// <summary>
        /// The static constructor fills the table once, on first use of Codes, and assigns it only
        /// when it is complete.
        /// </summary>
        static TypeCodeLookup()
        {
            var codes = new Dictionary<Type, int>();
            codes.Add(typeof(object), 7);
            codes.Add(typeof(byte), 12);
            codes.Add(typeof(sbyte), 17);
            codes.Add(typeof(short), 26);
            codes.Add(typeof(int), 1);
            codes.Add(typeof(long), 13);
            codes.Add(typeof(ushort), 16);
            codes.Add(typeof(uint), 3);
            codes.Add(typeof(ulong), 14);
            codes.Add(typeof(IntPtr), 0);
            codes.Add(typeof(UIntPtr), 20);
            codes.Add(typeof(float), 22);
            codes.Add(typeof(double), 8);
            codes.Add(typeof(bool), 15);
            codes.Add(typeof(char), 6);
            codes.Add(typeof(string), 10);
            Codes = codes;
        }
    }
}
