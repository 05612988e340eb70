/*
 * Holds two separate helpers. XorEncode XORs UTF-8 text with a repeating integer key.
 * FindAndCreate searches an assembly for exactly one non-public, non-enum value type whose
 * non-public constructor, or whose single static non-public factory method, matches a parameter
 * signature and optional default values, and returns a default instance of that type. Null entries
 * in parameterTypes are placeholders filled with each candidate type in turn.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

internal static class ReflectionHelper2
{
    internal static byte[] EncodeWithKey(string text, int key)
    {
        return XorEncode(text, new[] { key });
    }

    /// <summary>
    /// Null or empty text gives null rather than an empty array.
    /// </summary>
    internal static byte[] XorEncode(string text, int[] key)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        var bytes = Encoding.UTF8.GetBytes(text);
        var result = new byte[bytes.Length];

        for (int i = 0; i < bytes.Length; i++)
        {
            // Only the low 8 bits of each key survive the byte cast. Example: key 261 and 'A' (65)
            // give 324, stored as 68, the same as key 5.
            result[i] = (byte)(bytes[i] ^ key[i % key.Length]);
        }

        return result;
    }

    internal static object FindAndCreateInstance(Assembly assembly, Type[] parameterTypes, object[] defaultValues)
    {
        return FindAndCreate(assembly, parameterTypes, defaultValues, false);
    }

    internal static object FindAndCreateStaticInstance(Assembly assembly, Type[] parameterTypes, object[] defaultValues)
    {
        return FindAndCreate(assembly, parameterTypes, defaultValues, true);
    }

    private static object FindAndCreate(Assembly assembly, Type[] parameterTypes, object[] defaultValues, bool useFactoryMethod)
    {
        Type[] types = default;
        // A null defaultValues skips the default check; otherwise there must be one value per
        // parameter.
        if (defaultValues != null && defaultValues.Length != parameterTypes.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510361007));
        }

        int parameterIndex, slotIndex;
        var openSlots = new List<int>();

        // Records the indices of the null placeholders before any candidate type is written into
        // them.
        for (slotIndex = 0; slotIndex < parameterTypes.Length; slotIndex++)
        {
            if (parameterTypes[slotIndex] == null)
            {
                openSlots.Add(slotIndex);
            }

            continue;
        }

        object instance = null;

        try
        {
            types = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException exception)
        {
            // A partial load still yields the types that loaded, with null entries for the rest,
            // which the null check below skips.
            types = exception.Types;
        }

        foreach (var type in types)
        {
            if (type != null && type.IsValueType && !type.IsEnum && !type.IsPublic)
            {
                foreach (var slot in openSlots)
                {
                    // The caller's array is changed in place, so after the call its placeholder
                    // slots hold the last candidate tried.
                    parameterTypes[slot] = type;
                }

                ParameterInfo[] parameters;

                if (useFactoryMethod)
                {
                    // Factory mode needs the type to declare exactly one static non-public method,
                    // and that method must return the type itself.
                    MethodInfo[] methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic);
                    if (methods.Length != 1 || methods[0].ReturnType != type)
                    {
                        continue;
                    }

                    parameters = methods[0].GetParameters();
                }
                else
                {
                    ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, parameterTypes, null);
                    if (constructor == null)
                    {
                        continue;
                    }

                    parameters = constructor.GetParameters();
                }

                if (parameters.Length == parameterTypes.Length)
                {
                    bool matches = true;
                    for (parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
                    {
                        // Types must match exactly, and when defaults are given each must equal
                        // the parameter's RawDefaultValue under object.Equals.
                        if (parameterTypes[parameterIndex] != parameters[parameterIndex].ParameterType || defaultValues != null && !Equals(parameters[parameterIndex].RawDefaultValue, defaultValues[parameterIndex]))
                        {
                            matches = false;
                            break;
                        }
                    }

                    if (matches)
                    {
                        // A second match throws, so the result can only come from one type.
                        if (instance != null)
                        {
                            throw new InvalidOperationException();
                        }

                        // The zero-filled default value is boxed from a one-element array; the
                        // matched constructor or factory method is never invoked.
                        instance = Array.CreateInstance(type, 1).GetValue(0);
                    }
                }
            }
        }

        // Throws when no type matched.
        if (instance == null)
        {
            throw new InvalidOperationException();
        }

        return instance;
    }
}
